/*
 * Walks an NPC around its starting point in an endless chain of linear tweens, swaps each
 * animation frame for a same-named sprite from its own set where one exists, and opens its speech
 * box once after six seconds. Start records the start position and scale and loads the set before
 * the first StartMoving call, and each finished tween calls StartMoving again. LateUpdate runs
 * after the Animator each frame, so its swap is the frame drawn.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class MovingNPC : MonoBehaviour
    {
        public Animator animator;
        public float latency = 6;
        public bool isWalking = true;
        public float maxWalk_X = 1;
        public float minWalk_X = -1;
        public float maxWalk_Y = 1;
        public float minWalk_Y = -1;
        public int LeftStep = -1;
        public int RightStep = -1;
        public int UpStep = -1;
        public int DownStep = -1;
        public string idleName = "Idle";
        public string movingName_Up = "WalkUp";
        public string movingName_Down = "WalkDown";
        public int currentPointer = 0;
        public SpeechBox speechBox;
        public string TEXTURE;
        private bool speechBoxShow = false;
        private Dictionary<string, Sprite> spriteMap = new Dictionary<string, Sprite>();
        private Sprite[] defaultSprite;
        private SpriteRenderer coreSpriteRender;
        private bool wasRight;
        private bool wasLeft;
        private Vector3 originalVector;
        private Vector3 originalScale;
        private ObscuredFloat countDown = 0;

        private void Awake()
        {
            coreSpriteRender = GetComponent<SpriteRenderer>();
        }

        void Start()
        {
            originalVector = this.gameObject.transform.transform.position;
            originalScale = this.gameObject.transform.localScale;
            // An empty or missing folder yields an empty array, and LateUpdate then leaves every
            // frame as the Animator set it.
            defaultSprite = Resources.LoadAll<Sprite>("Characters/" + TEXTURE);
            StartMoving();
        }

        public void SetupCharacter()
        {

        }

        /// <summary>
        /// Each call advances currentPointer and picks a step by its remainder mod 5: 0 returns
        /// home, and 1 to 4 run the first of LeftStep, DownStep, UpStep and RightStep holding that
        /// number, so the default -1 cannot match while the counter is non-negative. An unmatched
        /// remainder calls straight back; with only LeftStep at 1, counts run 1 left, 2 to 4
        /// skipped, 5 home.
        /// </summary>
        public void StartMoving()
        {
            currentPointer++;

            if (currentPointer % 5 == 0)
            {
                // The return trip lasts six seconds however far away the NPC is.
                float latency = 6;
                float movementX = originalVector.x - this.gameObject.transform.position.x;
                float movementY = originalVector.y - this.gameObject.transform.position.y;
                // Already home plays idle, home above plays up, otherwise down; home to the right
                // mirrors the sprite.
                if (movementX == 0 && movementY == 0)
                {
                    animator.Play(this.idleName);
                }
                else if (movementY > 0)
                {
                    animator.Play(this.movingName_Up);
                }
                else
                {
                    animator.Play(this.movingName_Down);
                }

                if (movementX > 0)
                {
                    this.gameObject.transform.localScale = new Vector3(-originalScale.x, originalScale.y, originalScale.z);
                }
                else
                {
                    this.gameObject.transform.localScale = originalScale;
                }

                LeanTween.move(this.gameObject, originalVector, latency).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    StartMoving();
                });
            }
            else if (currentPointer % 5 == LeftStep)
            {
                wasLeft = true;
                // Each outward step lasts six seconds per unit of its limit, so minWalk_X of -1
                // gives 6 seconds and -0.5 gives 3.
                float speed_Left = Mathf.Abs(minWalk_X) * 6f;
                animator.Play(this.movingName_Up);
                this.gameObject.transform.localScale = new Vector3(originalScale.x, originalScale.y, originalScale.z);
                // x is set from the start point but y is added to the current one, so from (0, 0)
                // with minWalk_X -1 the target is (-1, 1).
                LeanTween.move(this.gameObject, new Vector2(minWalk_X + originalVector.x, Mathf.Abs(minWalk_X) + this.gameObject.transform.position.y), speed_Left).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    StartMoving();
                });
            }
            else if (currentPointer % 5 == DownStep)
            {
                float speed_Down = Mathf.Abs(this.minWalk_Y) * 6f;
                animator.Play(this.movingName_Down);
                this.gameObject.transform.localScale = new Vector3(originalScale.x, originalScale.y, originalScale.z);
                // From (0, 0) with minWalk_Y -1 this heads to (-1, -1): x shifts from the current
                // position, y is set from the start.
                LeanTween.move(this.gameObject, new Vector2(-Mathf.Abs(this.minWalk_Y) + this.gameObject.transform.position.x, originalVector.y + minWalk_Y), speed_Down).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    StartMoving();
                });
            }
            else if (currentPointer % 5 == UpStep)
            {
                float speed_Up = Mathf.Abs(this.maxWalk_Y) * 6f;
                animator.Play(this.movingName_Up);
                this.gameObject.transform.localScale = new Vector3(originalScale.x, originalScale.y, originalScale.z);
                // From (0, 0) with maxWalk_Y 1 this heads to (1, 1): x shifts from the current
                // position, y is set from the start.
                LeanTween.move(this.gameObject, new Vector2(this.gameObject.transform.position.x + this.maxWalk_Y, originalVector.y + Mathf.Abs(this.maxWalk_Y)), speed_Up).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    StartMoving();
                });
            }
            else if (currentPointer % 5 == RightStep)
            {
                float speed_Right = Mathf.Abs(this.maxWalk_X) * 6f;
                animator.Play(this.movingName_Down);
                // Only this outward step mirrors the sprite; from (0, 0) with maxWalk_X 1 it heads
                // to (1, -1).
                this.gameObject.transform.localScale = new Vector3(-originalScale.x, originalScale.y, originalScale.z);
                LeanTween.move(this.gameObject, new Vector2(this.maxWalk_X + this.originalVector.x, -Mathf.Abs(this.maxWalk_X) + this.gameObject.transform.position.y), speed_Right).setEase(LeanTweenType.linear).setOnComplete(() =>
                {
                    StartMoving();
                });
            }
            else
            {
                StartMoving();
            }
        }

        void LateUpdate()
        {
            string spriteName = coreSpriteRender.sprite.name;
            Sprite valueFromMap = null;
            // Misses are not cached, so a frame name with no match in the loaded set is searched
            // for again every frame.
            if (!spriteMap.TryGetValue(spriteName, out valueFromMap))
            {
                Sprite picSprite = Array.Find(defaultSprite, delegate (Sprite item) { return item.name == spriteName; });
                if (picSprite)
                {
                    coreSpriteRender.sprite = picSprite;
                    spriteMap.Add(spriteName, picSprite);
                }
            }
            else
            {
                coreSpriteRender.sprite = valueFromMap;
            }
        }

        void Update()
        {
            countDown += Time.deltaTime;
            if (countDown > 6f && !speechBoxShow)
            {
                speechBoxShow = true;
                speechBox.ShowSomethingBox();
            }
        }
    }
}
