/*
 * Shows and skins the two wing sprites of a snake and spaces them from its wing config. The
 * constructor finds the left_wing and right_wing child renderers under the wing transform, and
 * Init attaches the snake. InitWing sets visibility and then refreshes the sprite and the offsets.
 * The update methods do nothing until a snake with a wingCfg is attached.
 */
using UnityEngine;

namespace Com.Core
{
    public class SnakeWingController
    {
        private Transform wing;
        private SpriteRenderer leftWingRenderer;
        private SpriteRenderer rightWingRenderer;

        private EntitySnake snake;

        public SnakeWingController(Transform wing)
        {
            this.wing = wing;
            leftWingRenderer = wing.Find("left_wing").GetComponent<SpriteRenderer>();
            rightWingRenderer = wing.Find("right_wing").GetComponent<SpriteRenderer>();
        }

        public void Init(EntitySnake snake)
        {
            this.snake = snake;
        }

        public void InitWing(float currScale)
        {
            // The wings are shown only when the snake has a wing config.
            EntityUtils.ActiveByPos(wing, snake.wingCfg == null ? false : true);
            UpdateWingSprite();
            UpdateWingPos(currScale);
        }

        public void UpdateWingPos(float currScale)
        {
            if (snake == null || snake.wingCfg == null) return;
            // The offset is interpolated by scale. With wingsDist 0.5, wingsmaxDist 1, a scale
            // range of 1 to 3 and a scale of 2, it is 0.75. The left wing sits at +y and the right
            // wing at -y, mirrored in the wing's local space.
            float wingDiff = snake.cfg.wingsDist + (snake.cfg.wingsmaxDist - snake.cfg.wingsDist) / (snake.cfg.maxScale - snake.cfg.minScale) * (currScale - snake.cfg.minScale);
            leftWingRenderer.transform.localPosition = new Vector3(0, wingDiff, 0);
            rightWingRenderer.transform.localPosition = new Vector3(0, -wingDiff, 0);
        }

        public void UpdateWingSprite()
        {
            if (snake == null || snake.wingCfg == null) return;
            // A speeding-up snake shows url2 on both wings, and one that is not speeding up shows
            // url.
            if (snake.isSpeedUp)
            {
                leftWingRenderer.sprite = SpriteManager.Instance.GetSprite(snake.wingCfg.url2);
                rightWingRenderer.sprite = SpriteManager.Instance.GetSprite(snake.wingCfg.url2);
            }
            else
            {
                leftWingRenderer.sprite = SpriteManager.Instance.GetSprite(snake.wingCfg.url);
                rightWingRenderer.sprite = SpriteManager.Instance.GetSprite(snake.wingCfg.url);
            }
        }

        public void SetColor(Color color)
        {
            if (snake == null || snake.wingCfg == null) return;
            leftWingRenderer.color = color;
            rightWingRenderer.color = color;
        }
    }
}
