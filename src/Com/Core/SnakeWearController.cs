/*
 * Lays out and animates a chain of pooled sprite pieces trailing the snake's head, sized by the
 * snake's current scale. InitWear works out how many pieces the scale calls for, takes any missing
 * ones from BodyPool and lines them up behind the first, and hides pieces beyond that count while
 * keeping them listed. MoveWear re-anchors the first piece each frame, pulls each later piece
 * toward the one ahead of it, and has UpdateWearDire turn it to face that piece. Init must run
 * first, because every method reads snake. ReturnWear gives the pieces back to the pool. The
 * scratch position and difference fields are shared by MoveWear and UpdateWearDire.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Core
{
    public class SnakeWearController
    {
        /// <summary>
        /// Distance kept between neighbouring pieces, in world units.
        /// </summary>
        protected const float WEAR_SPACE = 0.1f;

        private EntitySnake snake;
        private int headLayer;
        /// <summary>
        /// Index 0 is the piece nearest the head, and later indices trail behind it.
        /// </summary>
        private List<WearInfo> wearList = new List<WearInfo>();
        private int lastRopeNum = 0;
        private float lastElerAngle = 0;

        public void Init(EntitySnake snake, int headLayer)
        {
            this.snake = snake;
            this.headLayer = headLayer;
        }

        public void ReturnWear()
        {
            foreach (WearInfo body in wearList)
            {
                BodyPool.ReturnWear(body);
            }
            wearList.Clear();
        }

        private Vector3 wearStartPos = Vector3.zero;
        private Vector3 currBodyPos;

        private float keyPointAngle;
        private Vector3 prevBodyPos;
        private float diffx;
        private float diffy;
        private float diffz;
        private int tempEulerAngleZ;

        public void InitWear(float currFace, float currScale)
        {
            snake.CheckVisible();
            if(snake.wearCfg != null)
            {
                // The piece count is interpolated between minRopeNum and maxRopeNum by scale, then
                // truncated. For example, min 2, max 6, scale range 1 to 3 and a current scale of
                // 2 give 2 + 4/2*1 = 4, then 5 after the increment, with index 4 using
                // decorationName.
                int ropeNum = (int)(snake.wearCfg.minRopeNum + (snake.wearCfg.maxRopeNum - snake.wearCfg.minRopeNum) / (snake.cfg.maxScale - snake.cfg.minScale) * (currScale - snake.cfg.minScale));
                ropeNum++;
                for(int i = 0 ; i < ropeNum ; i++)
                {
                    if(!(i < wearList.Count))
                    {
                        WearInfo body = BodyPool.GetWear(snake.uuid, i == ropeNum - 1  ? snake.wearCfg.decorationName : snake.wearCfg.ropeName, snake.wearCfg.spriteName);

                        body.wear.gameObject.layer = headLayer;
                        body.wear.parent = snake.wear;
                        // For 5 pieces, index 0 gets wearOrderIndex-6 and index 4 gets
                        // wearOrderIndex-2, so later pieces draw over earlier ones and all of them
                        // stay below wearOrderIndex.
                        body.renderer.sortingOrder = snake.sso.wearOrderIndex - (ropeNum - i) - 1;

                        if (i == 0)
                        {
                            if (snake.cfg.wearDist != 0)
                            {
                                // The head offset is interpolated between wearDist and wearmaxDist
                                // by scale, and then applied along currFace, which is in degrees.
                                float wearDist = snake.cfg.wearDist + (snake.cfg.wearmaxDist - snake.cfg.wearDist) / (snake.cfg.maxScale - snake.cfg.minScale) * (currScale - snake.cfg.minScale);
                                wearStartPos.x = snake.pos.x + wearDist * Mathf.Cos(currFace * Mathf.PI / 180);
                                wearStartPos.y = snake.pos.y + wearDist * Mathf.Sin(currFace * Mathf.PI / 180);
                            }
                            else
                            {
                                wearStartPos = snake.pos;
                            }
                            body.wear.position = wearStartPos;
                            body.face = (int)currFace;
                            body.wear.localEulerAngles = new Vector3(0, 0, (int)currFace);
                        }
                        else
                        {
                            currBodyPos = body.wear.position;
                            // A new piece is placed WEAR_SPACE behind its predecessor, against
                            // that piece's face. A predecessor at (0,0) facing 0 degrees puts the
                            // new piece at (-0.1,0).
                            currBodyPos.x = wearList[i - 1].wear.position.x - WEAR_SPACE * Mathf.Cos(wearList[i - 1].face * Mathf.PI / 180);
                            currBodyPos.y = wearList[i - 1].wear.position.y - WEAR_SPACE * Mathf.Sin(wearList[i - 1].face * Mathf.PI / 180);
                            body.wear.position = currBodyPos;
                            body.face = (int)currFace;
                            body.wear.localEulerAngles = new Vector3(0, 0, (int)currFace);
                        }

                        wearList.Add(body);
                    }
                    else
                    {
                        // A reused piece can change role between rope and decoration when the
                        // count changes, so its colour and sprite are reset.
                        wearList[i].renderer.color = SnakeController.whiteColor;
                        wearList[i].renderer.sprite = SpriteManager.Instance.GetSprite(i == ropeNum - 1 ? snake.wearCfg.decorationName : snake.wearCfg.ropeName);
                    }
                    wearList[i].wear.localScale = new Vector3(currScale, currScale, currScale);
                    wearList[i].renderer.sortingOrder = snake.sso.wearOrderIndex - (ropeNum - i) - 1;
                }

                lastRopeNum = ropeNum;

                // Extra pieces stay in wearList for reuse and are only hidden.
                for (int i = ropeNum; i < wearList.Count; i++)
                {
                    EntityUtils.HideObjByPos(wearList[i].wear);
                }
            }
        }

        public void MoveWear(float currFace, float currScale)
        {
            if (wearList.Count == 0 || snake.wearCfg == null) return;

            int ropeNum = (int)(snake.wearCfg.minRopeNum + (snake.wearCfg.maxRopeNum - snake.wearCfg.minRopeNum) / (snake.cfg.maxScale - snake.cfg.minScale) * (currScale - snake.cfg.minScale));
            ropeNum++;
            // Only a larger count triggers InitWear. A smaller count leaves lastRopeNum and the
            // pieces as they are.
            if (ropeNum > lastRopeNum)
            {
                InitWear(currFace, currScale);
            }

            float lastKeyPointAngle = 0;
            if (snake.cfg.wearDist != 0)
            {
                float wearDist = snake.cfg.wearDist + (snake.cfg.wearmaxDist - snake.cfg.wearDist) / (snake.cfg.maxScale - snake.cfg.minScale) * (currScale - snake.cfg.minScale);
                wearStartPos.x = snake.pos.x + wearDist * Mathf.Cos(currFace * Mathf.PI / 180);
                wearStartPos.y = snake.pos.y + wearDist * Mathf.Sin(currFace * Mathf.PI / 180);
            }
            else
            {
                wearStartPos = snake.pos;
            }

            wearList[0].wear.position = wearStartPos;
            wearList[0].wear.localEulerAngles = new Vector3(0, 0, currFace);
            wearList[0].wear.localScale = new Vector3(currScale, currScale, currScale);

            for (int i = 1; i < lastRopeNum; i++)
            {
                if (i >= wearList.Count || wearList[i] == null)
                {
                    continue;
                }
                currBodyPos = wearList[i].wear.position;

                diffy = wearList[i - 1].wear.position.y - currBodyPos.y;
                diffx = wearList[i - 1].wear.position.x - currBodyPos.x;
                // This is the slack beyond the spacing. A predecessor at (1,0) and a piece at
                // (0,0) give 0.9, so the piece moves to (0.9,0). A slack chain (0 or less) leaves
                // the piece where it is.
                diffz = Mathf.Sqrt(diffx * diffx + diffy * diffy) - WEAR_SPACE;
                if (diffz > 0)
                {
                    keyPointAngle = Mathf.Atan2(diffy, diffx);

                    // For interior pieces below scale 1.4, a bend of more than 0.1 radian from the
                    // previous moved piece is doubled. A last angle of 0 and a current angle of
                    // 0.2 give 0.4.
                    if(i > 1 && i < wearList.Count - 1 && currScale < 1.4f)
                    {
                        if (keyPointAngle - lastKeyPointAngle > WEAR_SPACE || keyPointAngle - lastKeyPointAngle < -0.1f)
                        {
                            keyPointAngle = (2*(keyPointAngle) - 1*lastKeyPointAngle ) / 1;
                        }
                    }

                    currBodyPos.x += diffz * Mathf.Cos(keyPointAngle);
                    currBodyPos.y += diffz * Mathf.Sin(keyPointAngle);
                    wearList[i].wear.position = currBodyPos;

                    lastKeyPointAngle = keyPointAngle;
                }

                prevBodyPos = i > 0 ? wearList[i - 1].wear.position : snake.pos;
                UpdateWearDire(i, wearList[i], currBodyPos, prevBodyPos, currScale);

                if (i == lastRopeNum)
                    lastElerAngle = wearList[i].wear.localEulerAngles.z;
            }
        }

        /// <summary>
        /// Rescales the piece and turns it toward the piece ahead of it, or toward the snake's
        /// position for index 0. The stored face is in whole degrees.
        /// </summary>
        private void UpdateWearDire(int index, WearInfo currBody, Vector3 currBodyPos, Vector3 prevBodyPos, float currScale)
        {
            currBody.wear.localScale = new Vector3(currScale, currScale, currScale);

            if (index == 0)
            {
                diffy = snake.pos.y - currBodyPos.y;
                diffx = snake.pos.x - currBodyPos.x;
            }
            else
            {
                diffy = prevBodyPos.y - currBodyPos.y;
                diffx = prevBodyPos.x - currBodyPos.x;
            }
            // Adding 360 before the modulo keeps the angle in 0 to 359, so -90 degrees becomes
            // 270.
            tempEulerAngleZ = ((int)(Mathf.Atan2(diffy, diffx) * 180 / Mathf.PI + 360)) % 360;
            // Changes under 2 degrees leave face and rotation untouched.
            if (Mathf.Abs(tempEulerAngleZ - currBody.face) < 2)
                return;
            currBody.face = tempEulerAngleZ;
            currBody.wear.localEulerAngles = new Vector3(0, 0, tempEulerAngleZ);
        }
    }
}
