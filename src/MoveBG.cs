/*
 * Scrolls two background RectTransforms side by side to make an endless horizontal loop. Start
 * places B one width beside A and picks a reset position and a limit position from A's width. On
 * each Update while IsMove is set, both move by MoveNumber pixels. Whichever comes within one step
 * of the limit jumps to the reset position on the far side.
 */
using UnityEngine;
using DG.Tweening;
namespace ShopOL
{
    public class MoveBG : MonoBehaviour
    {

        public float MoveNumber = 3f;//默认背景移动速度

        public RectTransform backGroundCanvasA;//背景A
        public RectTransform backGroundCanvasB;//背景B

        public bool IsMove = true;
        public bool LeftOrRight = true;
        private Vector2 moveVector = new Vector2();//创建一个Vector2向量
        private Vector2 ResetPosition; // 重置位置 
        private Vector2 LimitPosition;//重置位置
        void Start()//初始化     
        {
            if (LeftOrRight)//左移->右边到左
            {
                backGroundCanvasA.anchoredPosition = new Vector2(0.0f, backGroundCanvasA.anchoredPosition.y);
                backGroundCanvasB.anchoredPosition = new Vector2(backGroundCanvasA.rect.width, backGroundCanvasA.anchoredPosition.y);                //赋值重置位置                  
                ResetPosition = new Vector2(backGroundCanvasA.rect.width, backGroundCanvasA.anchoredPosition.y);
                LimitPosition = new Vector2(-backGroundCanvasA.rect.width, backGroundCanvasA.anchoredPosition.y);
                // MoveNumber is negated once here, so leftward scrolling takes a positive
                // MoveNumber from the Inspector; e.g. with width 1000 and MoveNumber 3, both move
                // by -3 per frame, and A, starting at 0, is sent to 1000 when it nears -1000.
                MoveNumber = -MoveNumber;
            }
            else
            {
                    backGroundCanvasA.anchoredPosition = new Vector2(0.0f, backGroundCanvasA.anchoredPosition.y);
                    backGroundCanvasB.anchoredPosition = new Vector2(-backGroundCanvasA.rect.width, backGroundCanvasA.anchoredPosition.y);                //赋值重置位置                  
                    ResetPosition = new Vector2(-backGroundCanvasA.rect.width, backGroundCanvasA.anchoredPosition.y);
                    LimitPosition = new Vector2(backGroundCanvasA.rect.width, backGroundCanvasA.anchoredPosition.y);
            }
            

        }
         void Update()//逐帧更新      
        {

            if (IsMove)
            {
                   // The step is per frame, not scaled by Time.deltaTime, so the scrolling speed
                   // follows the frame rate.
                   MoveBackGround();
            }
        }


        private void MoveBackGround()
        {

            MoveRectTransform(backGroundCanvasA);
            MoveRectTransform(backGroundCanvasB);
            // Testing against one step rather than for equality catches the crossing even when the
            // position never lands exactly on the limit.
            if (Mathf.Abs(backGroundCanvasA.anchoredPosition.x - LimitPosition.x) < Mathf.Abs(MoveNumber))
            {
                backGroundCanvasA.anchoredPosition = ResetPosition;
            }
            if (Mathf.Abs(backGroundCanvasB.anchoredPosition.x - LimitPosition.x) < Mathf.Abs(MoveNumber))
            {
                backGroundCanvasB.anchoredPosition = ResetPosition;
            }
        }

        /// <summary>
        /// 移动一幅图
        /// </summary>
        private void MoveRectTransform(RectTransform item)
        {
            moveVector = item.anchoredPosition;
            moveVector.x += MoveNumber;
            item.anchoredPosition = moveVector; //重新赋值AnchoredPosition
        }

    }
}
