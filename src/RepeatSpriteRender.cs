/*
 * Tiles this object's sprite downward when it wakes. It builds one plain copy of the sprite at the
 * object's position and clones that copy below it. All tiles are parented to this transform, and
 * the original renderer is hidden.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))] //此属性可以让目标游戏对象在添加此脚本的时候，自动添加所需的组件。
public class RepeatSpriteRender : MonoBehaviour
{
    private SpriteRenderer sprite;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        // Sprite size with the local scale divided out; its y is the distance between tiles.
        Vector2 _theSpriteSize = new Vector2(sprite.bounds.size.x / transform.localScale.x, sprite.bounds.size.y / transform.localScale.y);
        GameObject _copy = new GameObject(); //创建一个新物体
        SpriteRenderer _spriteCopy = _copy.AddComponent<SpriteRenderer>(); //添加一个spriterender 来复制原有的spriterender。
        _copy.transform.position = transform.position; //修改新物体位置和 起始物体的位置相同。
        _spriteCopy.sprite = sprite.sprite;
        GameObject _anotherCopy;

        // Runs round(world height) − 1 times, so with the first copy there are round(height)
        // tiles; a height of 3.4 gives count 3 and clones at i = 1 and 2.
        for (int i = 1, count = (int)Mathf.Round(sprite.bounds.size.y); i < count; i++)
        {
            _anotherCopy = Instantiate(_copy);
            _anotherCopy.transform.position = transform.position - new Vector3(0, _theSpriteSize.y, 0) * i;
            _anotherCopy.transform.parent = transform;
        }

        _copy.transform.parent = transform;
        // Only the tiles stay visible; the first copy covers the original's spot.
        sprite.enabled = false;
    }
}
