/*
 * Builds three fan-shaped zones for one snake, each stored as an apex plus two corner points on
 * the snake: an eat-light zone at the head, a front check zone and a back check zone. Init turns
 * the radius tables into a straight-line mapping from snake scale to radius, so Init must run
 * before any Update method. Each Update picks the boost or non-boost radius and angle, then places
 * the corners around the given heading. The areaAngle and rcos fields are scratch values
 * overwritten by every call.
 */
using UnityEngine;

namespace Com.Core
{
    public class SnakeAreaController 
    {
        EntitySnake snake;

        /// <summary>
        /// Shared scratch values. Only rcos and areaAngle are written here, and they hold meaning
        /// only inside one Update call.
        /// </summary>
        float x1, y1, x2, y2, rcos, areaAngle;

        // 吃分数相关区域几何参数
        float check_light_r2_r1;
        /// <summary>
        /// For each zone, f1 and b1 map scale to the non-boost radius and f2 and b2 map it to the
        /// boost radius.
        /// </summary>
        float check_light_d2_d1;
        float check_light_R2_R1;
        float check_light_f1;
        float check_light_b1;
        float check_light_f2;
        float check_light_b2;

        /// <summary>
        /// Zone angles in degrees, indexed by the snake's aiLevel like the radius tables.
        /// </summary>
        static float[] checkSnakeAngle1 = new float[5] { 60, 60, 60, 60, 60 };
        static float[] checkSnakeAngle2 = new float[5] { 60, 60, 60, 60, 60 };
        /// <summary>
        /// Front zone radii grow with level. The 1 suffix is used when not boosting and the 2
        /// suffix when boosting, so boosting looks farther ahead.
        /// </summary>
        static float[] checkSnakeMinRadius1 = new float[5] { 4.0f, 5.0f, 6.0f, 7.0f, 8.0f };
        static float[] checkSnakeMaxRadius1 = new float[5] { 5.0f, 6.0f, 7.0f, 8.0f, 9.0f };
        static float[] checkSnakeMinRadius2 = new float[5] { 4.5f, 6.5f, 8.5f, 10.5f, 12.5f };
        static float[] checkSnakeMaxRadius2 = new float[5] { 5.5f, 7.5f, 9.5f, 11.5f, 13.5f };

        float check_front_r2_r1;
        float check_front_d2_d1;
        float check_front_R2_R1;
        float check_front_f1;
        float check_front_b1;
        float check_front_f2;
        float check_front_b2;

        static float[] checkBackSnakeAngle1 = new float[5] { 60, 60, 60, 60, 60 };
        static float[] checkBackSnakeAngle2 = new float[5] { 60, 60, 60, 60, 60 };
        /// <summary>
        /// The back zone uses the same 2 to 3 radius at every level, boosting or not.
        /// </summary>
        static float[] checkBackSnakeMinRadius1 = new float[5] { 2.0f, 2.0f, 2.0f, 2.0f, 2.0f };
        static float[] checkBackSnakeMaxRadius1 = new float[5] { 3.0f, 3.0f, 3.0f, 3.0f, 3.0f };
        static float[] checkBackSnakeMinRadius2 = new float[5] { 2.0f, 2.0f, 2.0f, 2.0f, 2.0f };
        static float[] checkBackSnakeMaxRadius2 = new float[5] { 3.0f, 3.0f, 3.0f, 3.0f, 3.0f };

        float check_back_r2_r1;
        float check_back_d2_d1;
        float check_back_R2_R1;
        float check_back_f1;
        float check_back_b1;
        float check_back_f2;
        float check_back_b2;

        /// <summary>
        /// Radius equals f times scale plus b, where f = (rMax - rMin) / (maxScale - minScale) and
        /// b = rMin - f * minScale. With minScale 1, maxScale 3 and front radii 4 to 5, f1 is 0.5
        /// and b1 is 3.5, so scale 2 gives 4.5. If the two scales are equal, the float division
        /// yields infinite or NaN coefficients.
        /// </summary>
        public void Init(EntitySnake snake)
        {
            this.snake = snake;

            check_light_r2_r1 = World.cfg.eatLightMaxRadius1 - World.cfg.eatLightMinRadius1;
            check_light_R2_R1 = World.cfg.eatLightMaxRadius2 - World.cfg.eatLightMinRadius2;
            check_light_d2_d1 = snake.cfg.maxScale - snake.cfg.minScale;
            check_light_f1 = check_light_r2_r1 / check_light_d2_d1;
            check_light_b1 = World.cfg.eatLightMinRadius1 - check_light_f1 * snake.cfg.minScale;
            check_light_f2 = check_light_R2_R1 / check_light_d2_d1;
            check_light_b2 = World.cfg.eatLightMinRadius2 - check_light_f2 * snake.cfg.minScale;

            // The snake's aiLevel is read once here, so a later level change does not resize the
            // zones until Init runs again.
            check_front_r2_r1 = checkSnakeMaxRadius1[snake.aiLevel] - checkSnakeMinRadius1[snake.aiLevel];
            check_front_R2_R1 = checkSnakeMaxRadius2[snake.aiLevel] - checkSnakeMinRadius2[snake.aiLevel];
            check_front_d2_d1 = snake.cfg.maxScale - snake.cfg.minScale;
            check_front_f1 = check_front_r2_r1 / check_front_d2_d1;
            check_front_b1 = checkSnakeMinRadius1[snake.aiLevel] - check_front_f1 * snake.cfg.minScale;
            check_front_f2 = check_front_R2_R1 / check_front_d2_d1;
            check_front_b2 = checkSnakeMinRadius2[snake.aiLevel] - check_front_f2 * snake.cfg.minScale;

            check_back_r2_r1 = checkBackSnakeMaxRadius1[snake.aiLevel] - checkBackSnakeMinRadius1[snake.aiLevel];
            check_back_R2_R1 = checkBackSnakeMaxRadius2[snake.aiLevel] - checkBackSnakeMinRadius2[snake.aiLevel];
            check_back_d2_d1 = snake.cfg.maxScale - snake.cfg.minScale;
            check_back_f1 = check_back_r2_r1 / check_back_d2_d1;
            check_back_b1 = checkBackSnakeMinRadius1[snake.aiLevel] - check_back_f1 * snake.cfg.minScale;
            check_back_f2 = check_back_R2_R1 / check_back_d2_d1;
            check_back_b2 = checkBackSnakeMinRadius2[snake.aiLevel] - check_back_f2 * snake.cfg.minScale;

        }

        /// <summary>
        /// Uses the boost radius and angle while speeding up. Only x and y are written, so the zone
        /// lies in the plane.
        /// </summary>
        public void UpdateEatLightRange(float currFace, float currScale, Vector3 pos)
        {
            if (snake.isSpeedUp)
            {
                snake.eatLightRadius = check_light_f2 * currScale + check_light_b2;
                areaAngle = World.cfg.eatLightAngle2 * 0.5f;
            }
            else
            {
                snake.eatLightRadius = check_light_f1 * currScale + check_light_b1;
                areaAngle = World.cfg.eatLightAngle1 * 0.5f;
            }

            // Corners sit rcos away from the apex along heading minus and plus half the angle.
            // With an angle of 60 and radius 5, each corner is about 4.33 away at 30 degrees to
            // either side.
            rcos = snake.eatLightRadius * MathUtils.Cos(areaAngle);
            snake.eatLightPoint0.x = pos.x;
            snake.eatLightPoint0.y = pos.y;
            snake.eatLightPoint1.x = pos.x + MathUtils.Cos(currFace - areaAngle) * rcos;
            snake.eatLightPoint1.y = pos.y + MathUtils.Sin(currFace - areaAngle) * rcos;
            snake.eatLightPoint2.x = pos.x + MathUtils.Cos(currFace + areaAngle) * rcos;
            snake.eatLightPoint2.y = pos.y + MathUtils.Sin(currFace + areaAngle) * rcos;
        }

        /// <summary>
        /// Same corner layout as the eat-light zone, but radius and angle come from the per-level
        /// front tables. The robot anchors this zone at a body key point rather than the head.
        /// </summary>
        public void UpdateCheckSnakeRange(float currFace, float currScale, Vector3 pos)
        {
            if (snake.isSpeedUp)
            {
                snake.checkSnakeRadius = check_front_f2 * currScale + check_front_b2;
                areaAngle = checkSnakeAngle2[snake.aiLevel] * 0.5f;
            }
            else
            {
                snake.checkSnakeRadius = check_front_f1 * currScale + check_front_b1;
                areaAngle = checkSnakeAngle1[snake.aiLevel] * 0.5f;
            }

            rcos = snake.checkSnakeRadius * MathUtils.Cos(areaAngle);
            snake.checkCollidePoint0.x = pos.x;
            snake.checkCollidePoint0.y = pos.y;
            snake.checkCollidePoint1.x = pos.x + MathUtils.Cos(currFace - areaAngle) * rcos;
            snake.checkCollidePoint1.y = pos.y + MathUtils.Sin(currFace - areaAngle) * rcos;
            snake.checkCollidePoint2.x = pos.x + MathUtils.Cos(currFace + areaAngle) * rcos;
            snake.checkCollidePoint2.y = pos.y + MathUtils.Sin(currFace + areaAngle) * rcos;
        }

        /// <summary>
        /// Mirrors the front zone to lie behind the anchor point.
        /// </summary>
        public void UpdateCheckBackSnakeRange(float currFace, float currScale, Vector3 pos)
        {
            if (snake.isSpeedUp)
            {
                snake.checkBackSnakeRadius = check_back_f2 * currScale + check_back_b2;
                areaAngle = checkBackSnakeAngle2[snake.aiLevel] * 0.5f;
            }
            else
            {
                snake.checkBackSnakeRadius = check_back_f1 * currScale + check_back_b1;
                areaAngle = checkBackSnakeAngle1[snake.aiLevel] * 0.5f;
            }

            // Because cos(180 - half angle) is negative, the corners are projected backwards. With
            // a half angle of 30 and radius 2.5, rcos is about -2.17, putting both corners behind
            // the anchor and swapped side to side.
            rcos = snake.checkBackSnakeRadius * MathUtils.Cos(180 - areaAngle);
            snake.checkBackCollidePoint0.x = pos.x;
            snake.checkBackCollidePoint0.y = pos.y;
            snake.checkBackCollidePoint1.x = pos.x + MathUtils.Cos(currFace - areaAngle) * rcos;
            snake.checkBackCollidePoint1.y = pos.y + MathUtils.Sin(currFace - areaAngle) * rcos;
            snake.checkBackCollidePoint2.x = pos.x + MathUtils.Cos(currFace + areaAngle) * rcos;
            snake.checkBackCollidePoint2.y = pos.y + MathUtils.Sin(currFace + areaAngle) * rcos;
        }
    }
}
