/*
 * Plays a one-shot sprite animation on request: MoveNext shows the first sprite at once and arms a
 * counter, then Update steps through the remaining sprites every tenth of a second and stops on
 * the last one. GetInstance returns whichever object ran Awake last, and null before any has.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class ManagerNPC : MonoBehaviour
    {
        public Sprite[] sprites;
        public SpriteRenderer render;
        private int ptr = 0;
        private float currentFrame = 0.0f;
        private static ManagerNPC instance;

        public static ManagerNPC GetInstance()
        {
            return ManagerNPC.instance;
        }

        private void Awake()
        {
            ManagerNPC.instance = this;
        }

        public void MoveNext()
        {
            ptr = 1;
            render.sprite = sprites[0];
        }

        void Update()
        {
            // A ptr of 0 means idle, so nothing advances until MoveNext sets it to 1.
            if (ptr != 0)
            {
                currentFrame = currentFrame + Time.deltaTime;
                if (currentFrame > 0.1f)
                {
                    currentFrame = 0;
                    Sprite picSprite = sprites[ptr % sprites.Length];
                    render.sprite = picSprite;
                    ptr++;

                    // With 4 sprites, ptr shows 1, 2, 3, then the animation stops on sprites[3].
                    if (ptr >= sprites.Length)
                    {
                        ptr = 0;
                    }
                }
            }
        }
    }
}
