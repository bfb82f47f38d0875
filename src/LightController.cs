/*
 * Animates one light pickup through a plain class that owns a GameObject with "bright" and "dark"
 * sprite children. Init binds the children and, while the shared static material is still null,
 * sets its shader by theme. SetBornType resets the light, derives its final scale and starts the
 * grow-in. Each Update call advances one frame in one of three modes: being pulled toward a snake
 * after MoveToTarget, growing, or idling, when the bright sprite pulses and the light orbits a
 * small circle. MoveEnd hides the object and hands the eat to the entity.
 */
using UnityEngine;
using Com.Data;
using Com.Core;
using DORVOZA.Common;

public class LightController {
    /// <summary>
    /// Shared by every light: it is taken from the first initialised light's renderer, then
    /// assigned to both renderers in UpdateTheme.
    /// </summary>
    public static Material defaultMaterial;
    public static Material defaultMaterial2;
    public EntityLight entity;
    public bool isLeave = false;
    public bool isBig = false;
    public bool isUI = false;
    public int gridId;
    /// <summary>
    /// Bound on orbit speed in radians per second. Each light draws from ±2.3, so it can circle
    /// either way.
    /// </summary>
    private static float defaultAngleSpeed = 2.3f;
    /// <summary>
    /// Orbit radius ranges in world units. The UI set keeps big lights on a tight 0.06 radius.
    /// </summary>
    private static float smallMinR = 0.0f;
    private static float smallMaxR = 0.3f;
    private static float bigMinR = 0.0f;
    private static float bigMaxR = 0.2f;
    private static float smallMinRUI = 0.0f;
    private static float smallMaxRUI = 0.3f;
    private static float bigMinRUI = 0.0f;
    private static float bigMaxRUI = 0.06f;
    /// <summary>
    /// The bright sprite's pulse runs between these local scales.
    /// </summary>
    private static float minScale = 0.8f;
    private static float maxScale = 1.1f;
    private static float scaleMinTime = 0.3f;
    private static float bigDarkAlpha = 0.8f;
    private static float bigBrightAlpha = 0.6f;
    private static float smallDarkAlpha = 0.1f;
    private static float smallBrightAlpah = 0.8f;
    public float speed = 5f;
    private GameObject bright;
    private GameObject dark;
    private SpriteRenderer brightRenderer;
    private SpriteRenderer darkRenderer;
    private TLight cfg;

    private float brightTime = 0;
    private float darkTime = 0;
    private bool isBright = true;
    //move
    private bool isMoveToTarget = false;
    private EntitySnake target;
    Vector2 moveDire;
    private float moveTime;
    //grow
    private bool isGrowing = true;
    public float destScale = 0;
    private float growScale = 0;
    private float growScalePer = 0;

    //down
    private float downScalePer;

    //round
    private float w;
    private float x;
    private float y;
    private float r;
    private float roundSpeed;
    private Vector3 center;
    private Transform transform;
    GameObject gameObject;

    float downScale;
    float dist;
    public void Init(GameObject gameObject) {
        this.gameObject = gameObject;
        transform = gameObject.transform;
        bright = transform.Find("bright").gameObject;
        dark = transform.Find("dark").gameObject;

        dark.transform.localScale = Vector3.one;
        bright.transform.localScale = Vector3.one;
        brightRenderer = bright.GetComponent<SpriteRenderer>();
        darkRenderer = dark.GetComponent<SpriteRenderer>();
        
        if (defaultMaterial == null) {
            defaultMaterial = brightRenderer.material;
            // Classic theme outside IsDJVersion uses additive blending; every other case uses
            // alpha blending.
            if (SettingCfg.theme == ThemeType.Classic && !World.IsDJVersion()) {
                defaultMaterial.shader = ShaderManager.Instance.GetShader("Mobile/Particles/Additive");
            }
            else {
                defaultMaterial.shader = ShaderManager.Instance.GetShader("Mobile/Particles/Alpha Blended");
            }
        }
        UpdateTheme();
        speed = World.cfg.lightMoveSpeed;
    }

    bool isOpenEffect;
    public void Update() {
        if (isLeave || !entity.isVisible) return;

        if (isMoveToTarget) {
            if (target != null && target.head != null) {
                moveTime += Time.deltaTime;
                
                // Shrinks by downScalePer each frame while flying, and stops before the scale
                // would go negative.
                downScale = transform.localScale.x - downScalePer;
                if (downScale >= 0) {
                    transform.localScale = new Vector3(downScale, downScale, downScale);
                }
                dist = MathUtils.Distance(target.pos, transform.position);
                // The pull is dropped beyond twice the local player's eat radius, whichever snake
                // is the target.
                if (dist > World.myself.eatLightRadius * 2) {
                    MoveEnd();
                    return;
                }
                // The resulting step per frame is dist * moveTime / lightMoveSpeed, a share of the
                // remaining gap that grows over time. With lightMoveSpeed 1, after 0.2 s each
                // frame covers 20% of the gap.
                speed = dist / (World.cfg.lightMoveSpeed / moveTime * Time.deltaTime);

                if (dist <= target.headRadius) {
                    MoveEnd();
                } else {
                    moveDire = Vector3.Normalize(target.pos - transform.position);
                    transform.Translate(moveDire * speed * Time.deltaTime);
                }
            } else {
                // If the target or its head is gone, full scale is restored and the light is made
                // edible again.
                transform.localScale = new Vector3(destScale, destScale, destScale);
                isMoveToTarget = false;
                entity.isBeEated = false;
            }
        } else {
            // Effects run when the scene asks for them or the light's config has randomFlag 0.
            isOpenEffect = SceneManager.Instance.isNeedLightEffect || cfg.randomFlag == 0;
            if (isGrowing) {
                HandleGrowing();
            } else {
                if(((isOpenEffect && SettingCfg.theme == ThemeType.Classic) || isUI)) {
                    ScaleBright();
                    MoveCircle();
                }
                else {
                    // Without the pulse, the bright sprite is held at no less than maxScale.
                    if (bright.transform.localScale.x < maxScale) {
                        bright.transform.localScale = new Vector3(maxScale, maxScale, maxScale);
                    }
                }
            }
        }
    }
    private void HandleGrowing() {
        // Without effects the grow-in is skipped and the light appears at its final size.
        if (!isOpenEffect && !isUI) {
            InitAfterGrow();
        }
        else {
            growScale += growScalePer;
            if (growScale <= destScale && (isOpenEffect || isUI)) {
                transform.localScale = new Vector3(growScale, growScale, growScale);
            }
            else {
                // Ending here makes the light land exactly on destScale rather than on an
                // overshoot.
                InitAfterGrow();
            }
        }
    }
    private void InitAfterGrow() {
        isGrowing = false;
        transform.localScale = new Vector3(destScale, destScale, destScale);
        InitScaleAction();
        InitCircleAction();
    }

    /// <summary>
    /// 缩放相关
    /// </summary>
    private void InitScaleAction() {
        brightGrowScale = minScale;
        bright.transform.localScale = new Vector3(brightGrowScale, brightGrowScale, brightGrowScale);
        brightGrowPer = GetGrowScalePer();
    }
    private float brightGrowScale;
    private float brightGrowPer;
    private void ScaleBright() {
        brightGrowScale += brightGrowPer;
        // The direction flips only after a bound is passed, so the scale can overshoot by one
        // step.
        if (brightGrowScale > maxScale && brightGrowPer > 0) {
            brightGrowPer = -GetGrowScalePer();
        }
        if (brightGrowScale <= minScale && brightGrowPer < 0) {
            brightGrowPer = GetGrowScalePer();
        }
        bright.transform.localScale = new Vector3(brightGrowScale, brightGrowScale, brightGrowScale);
    }
    private float GetGrowScalePer() {
        // (1.1 - 0.8) / 0.3 / 60 ≈ 0.0167 per frame, about an 18-frame half cycle.
        return (maxScale - minScale) / Random.Range(scaleMinTime, scaleMinTime) / 60f;
    }

    /// <summary>
    /// 旋转相关
    /// </summary>
    private void InitCircleAction() {
        center = transform.position;
        if (isUI) {
            r = isBig ? Random.Range(bigMinRUI, bigMaxRUI) : Random.Range(smallMinRUI, smallMaxRUI);
        }
        else {
            r = isBig ? Random.Range(bigMinR, bigMaxR) : Random.Range(smallMinR, smallMaxR);
        }
        roundSpeed = Random.Range(-defaultAngleSpeed, defaultAngleSpeed);
        w = Random.Range(1, 360f);
        // Moving the centre back by the angle's offset puts the current position on the circle, so
        // the first MoveCircle frame does not jump. w is used as radians.
        center.x -= Mathf.Cos(w) * r;
        center.y -= Mathf.Sin(w) * r;
    }

    private void MoveCircle() {
        if (!isMoveToTarget) {
            w += roundSpeed * Time.deltaTime;
            x = Mathf.Cos(w) * r;
            y = Mathf.Sin(w) * r;
            transform.position = new Vector3(center.x + x, center.y + y, 0);
        }
    }


    public void MoveToTarget(EntitySnake snake) {
        isMoveToTarget = true;
        target = snake;
        speed = World.cfg.lightMoveSpeed;
        moveTime = 0;
    }

    private void MoveEnd() {
        isMoveToTarget = false;
        EntityUtils.HideObjByPos(gameObject);
        entity.isBeEated = true;
        // BeEat runs only for the local player's snake, or for any snake in an AI battle. In other
        // cases the light is just hidden and flagged.
        if ((target is EntityMyself) || World.isInAIBattle) {
            entity.BeEat(target);
        }
    }

    public void SetBornType(int type, TLight cfg) {
        this.cfg = cfg;
        isGrowing = true;
        isLeave = false;

        EntityUtils.ActiveByPos(gameObject, true);
        transform.localScale = Vector3.one;
        bright.transform.localScale = Vector3.one;
        destScale = isBig ? World.cfg.GetLightScale(entity.vo.radius) : World.cfg.smallLightScale;
        // Taken from destScale before the jitter below, so the shrink rate during a pull ignores
        // that jitter.
        downScalePer = destScale / (World.cfg.lightMoveSpeed * World.TAGET_FRAME * World.cfg.lightScaleSpeed);
        if (type == 0) {
            // Type 0 varies the size by up to an eighth (0.8 becomes 0.7–0.9) and grows over
            // 0.2–0.5 s. Other types grow over snakeDeadMissTime plus up to 0.06 s. Dividing by
            // TAGET_FRAME turns the total into a per-frame step.
            destScale = Random.Range(destScale - destScale / 8, destScale + destScale / 8);
            StartScale((float)destScale / Random.Range(0.2f, 0.5F) / World.TAGET_FRAME);
        }
        else {
            StartScale((float)destScale / (World.cfg.snakeDeadMissTime + Random.Range(0f, 0.06f)) / World.TAGET_FRAME);
        }
        UpdateSprite();
    }

    public void SetBornTime(float createTime) {
        if (isBig || !isGrowing) return;
        // Fast-forwards a small light's grow-in by the frames elapsed since createTime: if
        // TAGET_FRAME is 60, 0.1 s becomes 6 steps. It relies on growScalePer being set by
        // SetBornType first.
        growScale = (Time.realtimeSinceStartup - createTime) * World.TAGET_FRAME * growScalePer;
    }

    private void StartScale(float growScalePer) {
        transform.localScale = Vector3.zero;
        growScale = 0;
        this.growScalePer = growScalePer;
    }

    public void UpdateTheme() {
        // Before Init the renderers are null and nothing happens. Init calls this before any cfg
        // is set, which UpdateSprite allows for.
        if (brightRenderer != null) {
            brightRenderer.material = defaultMaterial;
            darkRenderer.material = defaultMaterial;
            UpdateSprite();
        }
    }

    private void UpdateSprite() {
        if (cfg != null && brightRenderer != null) {
            string resName = isBig?cfg.spritebigName:cfg.spriteName;
            Color resColor = isBig ? cfg.spriteColor : cfg.spritebigColor;

            // Youth uses the second set of sprite names; any other theme keeps the names picked
            // above. Both renderers show the same sprite.
            switch (SettingCfg.theme) {
                case ThemeType.Classic:
                    resName = isBig ? cfg.spritebigName : cfg.spriteName;
                    resColor = isBig ? cfg.spriteColor : cfg.spritebigColor;
                    break;
                case ThemeType.Youth:
                    resName = isBig ? cfg.spritebigName2 : cfg.spriteName2;
                    resColor = isBig ? cfg.spriteColor2 : cfg.spritebigColor2;
                    break;
            }
            brightRenderer.sprite = Singleton<SpriteManager>.Instance.GetSprite(resName);
            darkRenderer.sprite = Singleton<SpriteManager>.Instance.GetSprite(resName);
        }
    }


}
