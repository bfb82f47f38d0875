/*
 * Draws an animated snake preview in the UI: a head with optional wings and a chain of body
 * segments taken from a shared pool and laid along a polyline of key points between a start and an
 * end position. Each frame the key points ripple in a sine wave, the segments are re-placed at
 * fixed spacing along them, and glow overlays, the death fade, dropped lights and wing offsets are
 * refreshed in that order. UpdateModel is the entry point: it picks a player config and a preview
 * mode, then starts repeating timers that flip wing sprites, cycle random snake configs, or
 * alternate death and revival. InitNode loads the snake's sprites asynchronously and rebuilds the
 * key points and segments only once loading completes. The timers and Update share the key point
 * list, the segment list, the config and the dead and speed-up flags.
 */
using Com.Core;
using Com.Data;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;

public class UISnakeController : MonoBehaviour
{
    /// <summary>
    /// Half-range of the random jitter added to each dropped light's x and y in AddLight, so each
    /// light lands within ±0.04 units of its key point.
    /// </summary>
    private static float BIG_LIGHT_POS_RANDOM_DIFF = 0.04f;

    public Transform head;
    public Transform body;
    SpriteRenderer headRenderer;
    Transform wing;
    SpriteRenderer leftWingRenderer;
    SpriteRenderer rightWingRenderer;
    /// <summary>
    /// Sorting order given to the head; body segments are ordered below it, one step lower per
    /// segment.
    /// </summary>
    public int headLayerIndex;
    int bodyLayerIndex;

    /// <summary>
    /// Lower bound that UpdateNode clamps the key point count to; computed from the world and
    /// player config after sprites load.
    /// </summary>
    protected uint minNodeNum;
    public float currFace;
    public float destFace;
    protected float currScale;
    /// <summary>
    /// Nominal length per key point; UpdateSkins multiplies it by the gap count to cap how far
    /// segments may be laid.
    /// </summary>
    public float bodySpace;
    /// <summary>
    /// Arc-length distance between consecutive body segment sprites along the key point polyline.
    /// </summary>
    float skinSpace;
    float speedRateConst;
    float skinRateConst;
    TPlayer cfg;
    uint nodeNum;
    /// <summary>
    /// Key into BodyPool so this controller's template and pooled segments are kept apart from
    /// other snakes; taken from a world-wide counter in Awake.
    /// </summary>
    ulong uuid;
 
    public bool isDead;
 

    #region 数据定义
    public UISnakeController()
    {

    }

    /// <summary>
    /// Segments ordered from the head toward the tail; index i is placed, oriented and sorted
    /// relative to index i - 1.
    /// </summary>
    protected List<BodyInfo> bodyList = new List<BodyInfo>();
    public Vector3 currHeadPos = Vector3.zero;
    private int cloneIndexCount = 0;

    public string shineName;//本体shine名称
    /// <summary>
    /// Config id of the lights scattered when the death fade ends; chosen by UpdateLightSetting.
    /// </summary>
    public int lightId;

    /// <summary>
    /// Null means this preview has no wings; InitWing then hides the wing object and the wing
    /// update methods return early.
    /// </summary>
    private TWings wingCfg;

    /// <summary>
    /// Polyline the body follows: x values are spread evenly from start to end at init, and y is
    /// rewritten every frame by MoveKeyPoints.
    /// </summary>
    List<Vector2> keyPoints = new List<Vector2>();
    Vector3 tempPoints;
    //测试用
    int initSnakeId;
    Vector3 initStartPos;
    Vector3 initEndPos;

    private float totalLen;
    #endregion

    /// <summary>
    /// Scratch values shared by UpdateSkins and UpdateBodyDire; each call overwrites them before
    /// use, so nothing carries between calls.
    /// </summary>
    protected float diffx, diffy, diffz;
    float updateColorTime;
    /// <summary>
    /// Wave parameters for MoveKeyPoints, y = a·(x/b)²·sin(−cπx + πt/d) with t the frame count:
    /// with the defaults the amplitude is 0 at x = 0 and 0.2 at x = 1.8, the wavelength is 2/48.5 ≈
    /// 0.041 units, and the phase repeats every 40 frames.
    /// </summary>
    public float a = 0.2f;
    public float b = 1.8f;
    public float c = 48.5f;
    public float d = 20f;

    /// <summary>
    /// True from Dead until the fade-out finishes; keeps the fade and the light drop from running
    /// more than once per death.
    /// </summary>
    bool isPreDead;
    Color headColor;
    /// <summary>
    /// Alpha removed per frame during the death fade.
    /// </summary>
    float deadAlphaCut;
    float deadAlpha;
    int tempEulerAngleZ;

    protected BodyInfo currBody;
    protected BodyInfo endBody;
    protected Vector3 firstBodyPos;
    protected Vector3 currBodyPos;
    protected Vector3 prevBodyPos;
    protected int currFrameCount;
    /// <summary>
    /// Segment count recorded by the last InitBodyDire; the death fade loops over this many
    /// segments.
    /// </summary>
    protected int currBodyListCount;

    private BodyInfo tempBody;
    /// <summary>
    /// Expects children named head, body, head/wing, and left_wing and right_wing under the wing;
    /// the shared default and additive materials are created only by the first instance that finds
    /// them missing.
    /// </summary>
    void Awake()
    {
        head = transform.Find("head");
        body = transform.Find("body");
        headRenderer = head.GetComponent<SpriteRenderer>();

        wing = head.Find("wing");

        leftWingRenderer = wing.Find("left_wing").GetComponent<SpriteRenderer>();
        rightWingRenderer = wing.Find("right_wing").GetComponent<SpriteRenderer>();

        if (SnakeController.defaultMaterial == null)
        {
            SnakeController.defaultMaterial = new Material(ShaderManager.Instance.GetShader("Sprites/Default"));
            SnakeController.defaultMaterial.color = Color.white;
            SnakeController.blendMaterial = new Material(ShaderManager.Instance.GetShader("Sprites/BlendAdd"));
            SnakeController.blendMaterial.color = Color.white;
        }
        uuid = World.entityNewIndex++;
    }

    void Update()
    {

        // Move runs first so that the colour passes cover any segments added or removed by this
        // frame's relayout.
        Move();
        UpdateColor();
        UpdateDeadAlphaAndColor();
        UpdateLight();
        UpdateWingPos();
    }

    void Move()
    {
        // At least two key points are needed to form an edge; a dead snake stays frozen in place
        // while it fades.
        if (isDead || keyPoints.Count <= 1) return;
        MoveKeyPoints();
        UpdateSkins();
    }

    void MoveKeyPoints()
    {
        // Phase advances π/20 per frame with d = 20, so the ripple travels along the body over
        // time.
        float k = Mathf.PI / d * Time.frameCount;
        float l = c * Mathf.PI;
        for (int i = 0; i < keyPoints.Count; i++)
        {
            tempPoints = keyPoints[i];
            // Only y changes; x keeps the evenly spaced value set at init, so the body stays the
            // same width and just waves up and down.
            tempPoints.y = a * Mathf.Pow(tempPoints.x / b, 2) * Mathf.Sin(-l * tempPoints.x + k);
            keyPoints[i] = tempPoints;
        }
    }
    /// <summary>
    /// Returns the list itself, not a copy; LeaveWorld replaces the field with a new list, so a
    /// reference held from before a rebuild goes stale.
    /// </summary>
    public List<Vector2> KeyPoints
    {
        get
        {
            return keyPoints;
        }
    }

    /// <summary>
    /// Only stores the inputs and looks up the config; the layout is built in the sprite-load
    /// callback, so cfg and the positions must already be set when that callback fires.
    /// </summary>
    public void InitNode(int snakeId, Vector3 startPos, Vector3 endPos)
    {
        //角度0时，头向右。
        initSnakeId = snakeId;
        initStartPos = startPos;
        initEndPos = endPos;

        cfg = TData<TPlayer>.GetData(snakeId);

        Singleton<SpriteManager>.Instance.LoadSnakeSprite(cfg.spriteName, delegate ()
        {
            InitNodeAfterLoadSprite();
            InitWing();
        });
    }
    public void InitNodeAfterLoadSprite()
    {
        // Guards against a callback arriving before Awake has found the head renderer or after a
        // missing config lookup.
        if (cfg == null || headRenderer == null) return;

        // Returns every segment to the pool and starts a fresh key point list, so repeated
        // InitNode calls from the timers rebuild from empty.
        LeaveWorld();

        // Truncating cast: for example, an initial length of 10 plus addRLen 0 with growth 2 gives
        // 5.
        minNodeNum = (uint)((World.cfg.snakeInitalRLen + cfg.addRLen) / cfg.growth);

        speedRateConst = (cfg.maxSpace - cfg.minSpace) / (cfg.maxScale - cfg.minScale);
        skinRateConst = (cfg.skin_maxSpace - cfg.skin_minSpace) / (cfg.maxScale - cfg.minScale);
        //创建头和身体
        head.name = "head_" + cfg.id;
        headRenderer.sprite = Singleton<SpriteManager>.Instance.GetSnakeSprite(cfg.spriteName, GetHeadSpriteIndex(), true);
        // Head takes headLayerIndex and segment i later gets headLayerIndex − 1 − i; with 100 the
        // head is 100 and the first segment 99.
        bodyLayerIndex = headLayerIndex;

        headRenderer.sortingOrder = bodyLayerIndex;
        bodyLayerIndex--;

        // With 0 meaning facing right, 180 points the head left, away from a body that extends
        // toward a larger end x.
        currFace = 180;
        head.localEulerAngles = new Vector3(0, 0, currFace);
        head.position = initStartPos;
        currHeadPos.x = initStartPos.x;
        currHeadPos.y = initStartPos.y;
        // Sets currScale, bodySpace and skinSpace, which the layout below depends on.
        UpdateScale();

        GameObject clone;
        // The template clone is registered with the pool once per uuid; later rebuilds reuse it.
        if (!BodyPool.ContainClone(uuid))
        {
            clone = transform.Find("clone").gameObject;
            BodyPool.SetClone(uuid, clone);
            BodyPool.InitBody(uuid, body, cfg, 250);
        }

        int num = 0;
        float initStartPosX = initStartPos.x;
        float initStartPosY = initStartPos.y;
        float initEndPosX = initEndPos.x;
        float initEndPosY = initEndPos.y;
        // modelRate is the preview width from UpdateModel; a width of 2 gives 46 interior points,
        // and the loop below adds both ends for 48 points spaced (end − start)/47 apart.
        num = (int)Mathf.Floor(23f * modelRate);

        if (num > 0)
        {
            float x, y;
            for (int j = 0; j <= num + 1; j++)
            {
                x = initStartPosX + j * (initEndPosX - initStartPosX) / (num + 1);
                y = initStartPosY + j * (initEndPosY - initStartPosY) / (num + 1);
                keyPoints.Add(new Vector2(x, y));
            }
        }
        else
        {
            // A width below 1/23 (or a reversed range) yields a single key point: Move then skips
            // animation, and UpdateSkins places one segment at the end point.
            keyPoints.Add(new Vector2(initEndPosX, initEndPosY));
        }

        UpdateSkins();
    }

    /// <summary>
    /// Default of 1 gives 23 interior key points when InitNode is called without UpdateModel having
    /// set the width.
    /// </summary>
    private float modelRate = 1f;

    protected void InitWing()
    {
        if (wing == null) return;

        wing.gameObject.SetActive(wingCfg != null);
        UpdateWingSprite();
        UpdateWingPos();
    }

    void UpdateWingPos()
    {
        if (wingCfg == null) return;

        // Linear interpolation from wingsDist at minScale to wingsmaxDist at maxScale; UpdateScale
        // always uses minScale, so this currently yields wingsDist.
        float dist = cfg.wingsDist + (cfg.wingsmaxDist - cfg.wingsDist) / (cfg.maxScale - cfg.minScale) * (currScale - cfg.minScale);

        // Wings are mirrored across the head's local x axis.
        leftWingRenderer.transform.localPosition = new Vector3(0, dist, 0);
        rightWingRenderer.transform.localPosition = new Vector3(0, -dist, 0);
    }

    void UpdateWingSprite()
    {
        if (wingCfg == null) return;
        // In wings mode a 2.5 s timer flips isSpeedUp, so the preview alternates between the
        // normal and the boosted wing sprite.
        if (isSpeedUp)
        {
            leftWingRenderer.sprite = Singleton<SpriteManager>.Instance.GetSprite(wingCfg.url2);
            rightWingRenderer.sprite = Singleton<SpriteManager>.Instance.GetSprite(wingCfg.url2);
        } else
        {
            leftWingRenderer.sprite = Singleton<SpriteManager>.Instance.GetSprite(wingCfg.url);
            rightWingRenderer.sprite = Singleton<SpriteManager>.Instance.GetSprite(wingCfg.url);
        }
    }

    /// <summary>
    /// Resizes the key point list to nodeNum, never below minNodeNum. Growth repeats the last point
    /// (or the head position when empty): with 10 points and nodeNum 14, four copies of point 9 are
    /// appended; nodeNum 6 removes points 6 to 9. The parameter shadows the nodeNum field, which is
    /// left unchanged.
    /// </summary>
    public void UpdateNode(uint nodeNum, int decNum = 0)
    {
        if (nodeNum < minNodeNum)
        {
            nodeNum = minNodeNum;
        }
        if (nodeNum > keyPoints.Count)
        {
            var searchNum = nodeNum - keyPoints.Count;
            Vector2 tempVector3 = currHeadPos;
            if (keyPoints.Count > 0)
                tempVector3 = keyPoints[keyPoints.Count - 1];
            for (int t = 0; t < searchNum; t++)
            {
                keyPoints.Add(new Vector2(tempVector3.x, tempVector3.y));
            }
        }
        else if (nodeNum < keyPoints.Count)
        {
            var searchNum = keyPoints.Count - nodeNum;
            keyPoints.RemoveRange((int)nodeNum, (int)searchNum);
        }
    }

    /// <summary>
    /// currDis is the distance still to travel before the next segment drop and carries over
    /// between edges. With skinSpace 0.1 and a first edge 0.25 long, segments drop at 0.1 and 0.2,
    /// and the leftover 0.05 leaves currDis at 0.05, so the next drop comes 0.05 into the following
    /// edge.
    /// </summary>
    private void UpdateSkins()
    {
        int index = 0;
        float currDis = skinSpace, distance;
        totalLen = (keyPoints.Count - 1) * bodySpace;
        for (int i = 1; i < keyPoints.Count; i++)
        {
            // Caps segment placement at about totalLen plus two spacings; for example, 48 points
            // with bodySpace 0.05 give totalLen 2.35.
            if ((index - 2) * skinSpace > totalLen)
            {
                break;
            }

            float x = keyPoints[i - 1].x;
            float y = keyPoints[i - 1].y;
            if (i == 0)
            {
                diffx = keyPoints[i].x - currHeadPos.x;
                diffy = keyPoints[i].y - currHeadPos.y;
            }
            else
            {
                diffx = keyPoints[i].x - keyPoints[i - 1].x;
                diffy = keyPoints[i].y - keyPoints[i - 1].y;
            }
            diffz = Mathf.Sqrt(diffx * diffx + diffy * diffy);
            float angle = Mathf.Atan2(diffy, diffx);
            while (currDis <= diffz)
            {
                // The position advances from the previous drop point, not from the edge start, so
                // drops stay evenly spaced along the edge.
                x += currDis * Mathf.Cos(angle);
                y += currDis * Mathf.Sin(angle);
                Vector2 tempPos = new Vector2(x, y);
                SetBodyPos(index, tempPos);
                index++;
                diffz -= currDis;
                currDis = skinSpace;
            }
            currDis -= diffz;
        }
        // Places one last segment on the final key point when the cap allows it, so the tail
        // reaches the end position.
        if (currDis > 0 && (index - 2) * skinSpace <= totalLen)
        {
            SetBodyPos(index, keyPoints[keyPoints.Count - 1]);
            index++;
        }

        // Returns surplus segments to the pool so the list matches this frame's layout.
        while (bodyList.Count > index)
            RemoveLastBody();
        bodyCount = bodyList.Count;

        InitBodyDire();
    }

    /// <summary>
    /// Grows the list when index is past its end; if the pool returns nothing, the list stays short
    /// and later indexes also go through BodyIncrease.
    /// </summary>
    void SetBodyPos(int index, Vector2 pos)
    {
        if (bodyList.Count <= index)
        {
            BodyIncrease(pos);
        }
        else
        {
            bodyList[index].pos = pos;
        }
    }

    protected void BodyIncrease(Vector3 pos)
    {
        // The variant index is chosen from the current list length, so it depends on the position
        // of the segment about to be added.
        BodyInfo bodyInfo = BodyPool.GetBody(uuid, GetCloneIndex(), GetSpriteIndex(), shineName, cfg.spriteName, body);
        if (bodyInfo == null)
        {
            return;
        }
        bodyInfo.body.gameObject.layer = head.gameObject.layer;
        bodyInfo.body.parent = body;
        // Starts at minScale; InitBodyDire applies currScale after the layout pass.
        bodyInfo.body.localScale = new Vector3(cfg.minScale, cfg.minScale, cfg.minScale);
        bodyInfo.pos = pos;
        bodyInfo.speed = 0;

        EntityUtils.ActiveByPos(bodyInfo.body, true);

        // Each new segment sorts one lower than the previous one, so segments nearer the head draw
        // on top; the glow uses +1000 to stay above every segment and the head.
        bodyInfo.renderer.sortingOrder = bodyLayerIndex - bodyList.Count;
        bodyInfo.light.gameObject.layer = head.gameObject.layer;
        bodyInfo.light.sortingLayerID = bodyInfo.renderer.sortingLayerID;
        bodyInfo.light.sortingOrder = bodyLayerIndex + 1000;

        bodyInfo.deleteTime = 0;
        bodyList.Add(bodyInfo);
        // bodyCount and the scene-wide counter must stay paired with the decrements in
        // RemoveLastBody.
        bodyCount++;
        SceneManager.Instance.snakeBodyCount++;
        cloneIndexCount++;
        // New glow overlays start hidden until UpdateColor enables them.
        SetBlendColor(bodyInfo.light, Color.white, false);
    }

    public float modelX;

    //更改颜色
    static float minBlendColor = 0.2f;
    static float blendColorStep = 0.15f;
    float headStep = blendColorStep;
    float headCurrent = 0.5f;

    bool lastIsSpeedUp = false;
    public bool isSpeedUp = false;

    /// <summary>
    /// Runs at most once per 0.022 s. While speeding up or dead, each segment's overlay brightness
    /// is one 0.15 step further along the bounce than the previous segment, so a light band travels
    /// down the body; otherwise the overlays are hidden.
    /// </summary>
    void UpdateColor()
    {
        updateColorTime += Time.deltaTime;
        if (updateColorTime < 0.022f) return;
        updateColorTime = 0;

        if (isSpeedUp || isDead)
        {
            if (headCurrent <= minBlendColor)
                headStep = blendColorStep;
            if (headCurrent >= 1)
                headStep = -blendColorStep;
            headCurrent += headStep;
            // The body walk starts from the head's value moving the opposite way: from a head
            // value of 0.65 the segments read 0.5, 0.35, about 0.2, then rise again.
            float bodyStep = -headStep;
            float bodyCurrent = headCurrent;
            // Overlay alpha ramps up by 0.01 per tick to about 0.3, roughly a two-thirds of a
            // second fade-in.
            if (currentBlend < 0.3f)
                currentBlend += blendStep;
            Color color = Color.Lerp(Color.black, Color.white, headCurrent);
            if (bodyCurrent <= minBlendColor)
                bodyStep = blendColorStep;
            if (bodyCurrent >= 1)
                bodyStep = -blendColorStep;
            bodyCurrent += bodyStep;
            for (int i = 0; i < bodyList.Count; i++)
            {
                color = Color.Lerp(Color.clear, Color.white, bodyCurrent);
                SetBlendColor(bodyList[i].light, color, true, i);

                //更新下一个值
                if (bodyCurrent <= minBlendColor)
                    bodyStep = blendColorStep;
                if (bodyCurrent >= 1)
                    bodyStep = -blendColorStep;
                bodyCurrent += bodyStep;
            }
        }
        else if (currentBlend > 0 && isSpeedUp)
        {
            currentBlend -= blendDecStep;
            for (int i = 0; i < bodyList.Count; i++)
            {
                SetBlendColor(bodyList[i].light, bodyList[i].light.color, true, i);
            }
        } else
        {
            // Hides every overlay when the snake is neither speeding up nor dead.
            for (int i = 0; i < bodyList.Count; i++)
            {
                SetBlendColor(bodyList[i].light, Color.white, false);
            }
        }

        lastIsSpeedUp = isSpeedUp || isDead;
    }

    /// <summary>
    /// Hides every body glow overlay.
    /// </summary>
    public void ResetColor()
    {
        for (int i = 0; i < bodyList.Count; i++)
        {
            SetBlendColor(bodyList[i].light, Color.white, false);
        }
    }

    private const float blendStep = 0.01f;
    private const float blendDecStep = 0.04f;
    private float currentBlend = 0f;


    // isDead
    public virtual void Dead()
    {
        if (isDead) return;
        isDead = true;
        headColor = headRenderer.color;
        deadAlpha = 1;
        deadAlphaCut = 1.0f / (World.cfg.snakeDeadMissTime * World.avgFps);
        isPreDead = true;
        isSpeedUp = false;
    }

    /// <summary>
    /// Clears lights dropped by the last death, restores white colours and reactivates the head and
    /// body objects hidden at the end of the fade.
    /// </summary>
    public virtual void Relive()
    {
        isDead = false;
        RemoveLight();
        headColor = Color.white;
        headRenderer.color = headColor;
        for (int i = 0; i < bodyList.Count; i++)
        {
            bodyList[i].renderer.color = headColor;
        }

        gameObject.SetActive(true);
        head.gameObject.SetActive(true);
        body.gameObject.SetActive(true);
    }

    /// <summary>
    /// Head and segments share the head colour, whose alpha falls each frame. Once alpha drops
    /// below zero, the head and body are hidden and lights are dropped, and clearing isPreDead
    /// keeps that from repeating.
    /// </summary>
    void UpdateDeadAlphaAndColor()
    {
        if (!isDead || !isPreDead) return;
        deadAlpha -= deadAlphaCut;
        if (deadAlpha >= 0)
        {
            headColor.a = deadAlpha;
            headRenderer.color = headColor;
            Color bodyColor = Color.Lerp(Color.black, Color.white, 0.3f + (1 - deadAlpha) * 0.7f);
            bodyColor.a = deadAlpha;
            for (int i = 0; i < currBodyListCount; i++)
            {
                bodyList[i].renderer.color = headColor;
            }
        }
        else
        {
            isPreDead = false;
            head.gameObject.SetActive(false);
            body.gameObject.SetActive(false);
            //死亡掉落光点
            AddLight();
        }
    }

    /// <summary>
    /// Lights dropped on death; each is updated every frame by UpdateLight and destroyed by
    /// RemoveLight.
    /// </summary>
    List<EntityLight> lightList = new List<EntityLight>();
    void AddLight()
    {
        bool isEnd = false;
        // Steps through the key points by twice aieDeadLightNodeNum. An overshoot is clamped to
        // the last point and ends the loop: with 48 points and a step of 10, lights fall at 0, 10,
        // 20, 30, 40 and 47. A step that lands exactly on the count ends the loop with no tail
        // light.
        for (int i = 0; i != keyPoints.Count; i += World.cfg.aieDeadLightNodeNum * 2)
        {
            //防止关键点不足
            if (i >= keyPoints.Count)
            {
                isEnd = true;
                i = keyPoints.Count - 1;
            }
            LightVo vo = new LightVo(1, 0, lightId, 0, 1, true,
                keyPoints[i].x + UnityEngine.Random.Range(-BIG_LIGHT_POS_RANDOM_DIFF, BIG_LIGHT_POS_RANDOM_DIFF),
                keyPoints[i].y + UnityEngine.Random.Range(-BIG_LIGHT_POS_RANDOM_DIFF, BIG_LIGHT_POS_RANDOM_DIFF), 
                Time.realtimeSinceStartup);
            EntityLight light = new EntityLight();
            light.vo = vo;
            light.id = vo.id;
            light.isUI = true;
            light.cfgId = vo.cfgId;
            light.posX = vo.posX;
            light.posY = vo.posY;
            // Parented to this object's parent, so the lights stay visible after the head and body
            // objects are deactivated.
            light.myParent = transform.parent;
            light.EnterWorld();
            lightList.Add(light);
            if (isEnd)
            {
                break;
            }
        }
    }

    public void UpdateLight()
    {
        for (int i = 0; i < lightList.Count; i++)
        {
            lightList[i].Update();
        }
    }

    void RemoveLight()
    {
        for (int i = 0; i < lightList.Count; i++)
        {
            if (lightList[i].GameObject != null) Destroy(lightList[i].GameObject);
            lightList[i].LeaveWorld();
        }
        lightList.Clear();
    }

    /// <summary>
    /// Hides the overlay when isBlend is false. Otherwise it shows the overlay with alpha
    /// currentBlend, or, when dead, 0.3 times the fading alpha with the config's dead shine sprite.
    /// </summary>
    void SetBlendColor(SpriteRenderer renderer, Color color, bool isBlend, int index = 0)
    {
        if (isBlend)
        {
            if (isDead)
            {
                color.a = 0.3f * deadAlpha;

                renderer.sprite = BodyPool.GetSprite(cfg.deadShineName);
            } else
                color.a = currentBlend;
            EntityUtils.ActiveByPos(renderer.gameObject, true);
            renderer.color = color;
        }
        else
        {
            EntityUtils.ActiveByPos(renderer.gameObject, false);
        }
    }

    /// <summary>
    /// sortType 1 cycles through 1-based entries: sortData [1,2,3] gives segments 0,1,2,3 the
    /// indexes 0,1,2,0. For sortType 2, sortData[0] counts the leading entries used once: with
    /// [2,5,6,7,8,9], segments 0 and 1 get 5 and 6, then count modulo 3 indexes the rest, so
    /// segment 2 gets 9 and segment 3 gets 7.
    /// </summary>
    protected int GetCloneIndex()
    {
        if (cfg.sortType == 1)
        {
            int length = cfg.sortData.Count;
            if (length <= 1)
            {
                return 0;
            }
            int index = bodyList.Count % length;
            return cfg.sortData[index] - 1;
        }
        else if (cfg.sortType == 2)
        {
            int count = bodyList.Count;
            int length = cfg.sortData.Count;
            int infancy = cfg.sortData[0];
            if (count < infancy)
            {
                return cfg.sortData[count + 1];
            }
            length = length - infancy - 1;
            if (length <= 1)
            {
                return 0;
            }
            int index = count % length;
            return cfg.sortData[infancy + 1 + index];
        }
        return 0;
    }

    /// <summary>
    /// sortType 2 uses the chosen value directly; other types offset it by startNum.
    /// </summary>
    protected int GetSpriteIndex()
    {
        if (cfg.sortType == 2)
        {
            return GetCloneIndex();
        }
        else
        {
            return cfg.startNum + GetCloneIndex();
        }
    }

    /// <summary>
    /// Points each segment at the one before it (the first at the head) and applies the current
    /// scale.
    /// </summary>
    void InitBodyDire()
    {
        currBodyListCount = bodyList.Count;
        for (int i = 0; i < currBodyListCount; i++)
        {
            currBody = bodyList[i];

            prevBodyPos = i > 0 ? bodyList[i - 1].pos : currHeadPos;
            UpdateBodyDire(i, currBody, currBody.pos, prevBodyPos, true, true);
        }
    }

    void UpdateBodyDire(int index, BodyInfo currBody, Vector3 currBodyPos, Vector3 prevBodyPos, bool updateFace, bool updateScale)
    {
        if (updateScale) currBody.body.localScale = new Vector3(currScale, currScale, currScale);
        if (updateFace)
        {
            //更新身体朝向
            if (index == 0)
            {
                diffy = currHeadPos.y - currBodyPos.y;
                diffx = currHeadPos.x - currBodyPos.x;
            }
            else
            {
                diffy = prevBodyPos.y - currBodyPos.y;
                diffx = prevBodyPos.x - currBodyPos.x;
            }

            // Degrees shifted by 360 before truncation and modulo, so −90° becomes 270 and results
            // lie in 0..359.
            tempEulerAngleZ = ((int)(Mathf.Atan2(diffy, diffx) * 180 / Mathf.PI + 360)) % 360;

            // Rotation is only rewritten when the angle changes by at least 2 degrees; a wrap such
            // as 359 to 0 still counts as a change of 359.
            if (Mathf.Abs(tempEulerAngleZ - currBody.face) >= 2)
            {
                currBody.face = tempEulerAngleZ;
                currBody.body.localEulerAngles = new Vector3(0, 0, tempEulerAngleZ);
            }
        }
    }

    /// <summary>
    /// The force flag is ignored; scale and spacing are always the config minimums, e.g. a
    /// skin_minSpace of 0.5 gives a skinSpace of 0.1.
    /// </summary>
    protected void UpdateScale(bool force = false)
    {
            currScale = cfg.minScale;
            bodySpace = cfg.minSpace;
            skinSpace = cfg.skin_minSpace / 5;
        
        head.localScale = new Vector3(currScale, currScale, currScale);
    }

    protected int GetHeadSpriteIndex()
    {
        return cfg.headNumber;
    }

    /// <summary>
    /// Key points are replaced with a new list rather than cleared.
    /// </summary>
    public void LeaveWorld()
    {
        int length = bodyList.Count;
        for (int i = 0; i < length; i++)
        {
            if (bodyList.Count <= 0) break;
            RemoveLastBody();
        }
        bodyCount = 0;
        keyPoints = new List<Vector2>();
    }

    void RemoveLastBody()
    {
        if (bodyList.Count <= 0) return;
        tempBody = bodyList[bodyList.Count - 1];
        BodyPool.ReturnBody(tempBody);
        bodyList.Remove(tempBody);
        bodyCount--;
        cloneIndexCount--;
        SceneManager.Instance.snakeBodyCount--;
    }

    #region 模型管理
    public int bodyCount { get; protected set; }

    /// <summary>
    /// Current preview mode; the timer callbacks read it and cancel themselves once it no longer
    /// matches their mode.
    /// </summary>
    public ChestSTabType type;
    uint randomTimerId;
    uint lightTimerId;
    uint lightCount;
    uint wingTimerId;

    /// <summary>
    /// In light mode, reliveCount equals lightCount after each revival, and lightCount only moves
    /// ahead of it once deadCount passes 6. The snake therefore stays alive for one 800 ms tick and
    /// dead for seven.
    /// </summary>
    uint deadCount = 0;
    uint reliveCount = 0;
    /// <summary>
    /// Cancels the previous preview's timers and lights and revives the snake before switching
    /// configs. In team mode the mode-specific setup and the random cycling are skipped.
    /// </summary>
    public void UpdateModel(ChestSTabType tabType, TPlayer cfg, Vector3 startPos, Vector3 endPos, bool isTeam = false)
    {
        TimerHeap.DelTimer(randomTimerId);
        TimerHeap.DelTimer(lightTimerId);
        TimerHeap.DelTimer(wingTimerId);

        RemoveLight();

        Relive();//重置死亡模块
        type = tabType;
        lightCount = 1;
        reliveCount = 0;

        this.cfg = cfg;
        shineName = cfg.shineName;
        wingCfg = null;

        // The preview width sets the key point density; see InitNodeAfterLoadSprite.
        modelRate = endPos.x - startPos.x;

        if (!isTeam)
        {
            switch (type)
            {
                case ChestSTabType.SpeedFx:
                    UpdateSpeedFxSetting();
                    break;
                case ChestSTabType.Light:
                    UpdateLightSetting(cfg, startPos, endPos);
                    break;
                case ChestSTabType.Wings:
                    UpdateWingsSetting();
                    break;
            }
        }

        // Random snake configs are shown through the cycling timer; other configs are built once
        // here.
        if (TPlayer.IsRandomSanke(cfg.id) && !isTeam)
        {
            UpdateRandomSnake(cfg, startPos, endPos);
        }
        else
        {
            InitNode(cfg.id, startPos, endPos);
        }
    }

    /// <summary>
    /// Mall type 1 maps to chest, 2 to speed effect, 3 to light and 5 to wings; any other type
    /// stays chest. Effect items are shown on the login model's snake, where 1 and 2 select random
    /// configs and other values are config ids; chest items use the mall id as the player id.
    /// </summary>
    public void UpdateModel(int mallId, Vector3 startPos, Vector3 endPos)
    {
        // Set first because the mode setup methods read curDetailId.
        Singleton<ChestModel>.Instance.curDetailId = mallId;
        TMall mall = TData<TMall>.GetData(mallId);
        ChestSTabType type = ChestSTabType.Chest;

        switch (mall.type)
        {
            case 1:
                type = ChestSTabType.Chest;
                break;
            case 2:
                type = ChestSTabType.SpeedFx;
                break;
            case 3:
                type = ChestSTabType.Light;
                break;
            case 5:
                type = ChestSTabType.Wings;
                break;
        }

        TPlayer cfg;
        if (type == ChestSTabType.SpeedFx || type == ChestSTabType.Light || type == ChestSTabType.Wings)
        {
            if (Singleton<LoginModel>.Instance.snakeModel == 1)
            {
                cfg = TPlayer.GetRandomItem1();
            }
            else if (Singleton<LoginModel>.Instance.snakeModel == 2)
            {
                cfg = TPlayer.GetRandomItem2();
            }
            else
            {
                cfg = TData<TPlayer>.GetData(Singleton<LoginModel>.Instance.snakeModel);
            }
        }
        else
        {
            cfg = TData<TPlayer>.GetData(mallId);
        }

        UpdateModel(type, cfg, startPos, endPos);
    }

    void UpdateSpeedFxSetting()
    {
        // Returns without effect when the current item is not a speed effect or the config is
        // missing.
        if (!TData<TSpeedEffect>.Contains(Singleton<ChestModel>.Instance.curDetailId) || cfg == null) return;

        // Turning speed-up on makes UpdateColor pulse the body overlays.
        isSpeedUp = true;
        if (TSpeedEffect.IsRandomSpeedEffect(Singleton<ChestModel>.Instance.curDetailId))
        {
            shineName = cfg.shineName;
        }
        else
        {
            shineName = TData<TSpeedEffect>.GetData(Singleton<ChestModel>.Instance.curDetailId).url;
        }

        // Changes only segments that exist now; segments created later get shineName through the
        // pool call in BodyIncrease.
        UpdateShine(shineName);
    }

    void UpdateLightSetting(TPlayer cfg, Vector3 startPos, Vector3 endPos)
    {
        isSpeedUp = false;
        if (TLight.IsRandomLight(Singleton<ChestModel>.Instance.curDetailId))
        {
            lightId = cfg.color[0];
        }
        else
        {
            lightId = Singleton<ChestModel>.Instance.curDetailId;
        }

        // Every 800 ms, either revives the snake (rebuilding a random config first when needed) or
        // calls Dead. The closure captures this method's cfg and positions.
        lightTimerId = TimerHeap.AddTimer(0, 800, delegate ()
        {
            if (type == ChestSTabType.Light)
            {
                if (reliveCount != lightCount && cfg != null)
                {
                    reliveCount = lightCount;
                    if (TPlayer.IsRandomSanke(cfg.id))
                    {
                        int snakeId = TPlayer.GetRandomId(cfg.randomFlag);
                        if (TLight.IsRandomLight(Singleton<ChestModel>.Instance.curDetailId))
                        {
                            lightId = TData<TPlayer>.GetData(snakeId).color[0];
                        }
                        InitNode(snakeId, startPos, endPos);
                    }
                    Relive();
                }
                else
                {
                    Dead();
                    lightCount++;
                    deadCount++;
                    if (deadCount <= 6)
                        lightCount--;
                    else
                        deadCount = 0;

                }
            }
            else
            {
                TimerHeap.DelTimer(lightTimerId);
            }
        });
    }

    void UpdateWingsSetting()
    {
        wingCfg = TData<TWings>.GetData(Singleton<ChestModel>.Instance.curDetailId);
        isSpeedUp = false;
        UpdateWingSprite();
        // Every 2.5 s, flips isSpeedUp, which swaps the wing sprite and also switches the body
        // glow pulse on or off.
        wingTimerId = TimerHeap.AddTimer(0, 2500, delegate ()
        {
            isSpeedUp = !isSpeedUp;
            UpdateWingSprite();
        });
    }

    void UpdateRandomSnake(TPlayer cfg, Vector3 startPos, Vector3 endPos)
    {
        TimerHeap.DelTimer(randomTimerId);

        // Light mode is excluded because its own timer handles random configs.
        if (type != ChestSTabType.Light)
        {
            randomTimerId = TimerHeap.AddTimer(0, 2500, delegate ()
            {
                if (type != ChestSTabType.Light)
                {
                    // Each tick picks a new random config and rebuilds the snake; speed-effect
                    // previews also refresh the shine name.
                    int snakeId = TPlayer.GetRandomId(cfg.randomFlag);
                    if (type == ChestSTabType.SpeedFx)
                    {
                        if (TSpeedEffect.IsRandomSpeedEffect(Singleton<ChestModel>.Instance.curDetailId))
                            shineName = TData<TPlayer>.GetData(snakeId).shineName;
                        else
                        {
                            shineName = TData<TSpeedEffect>.GetData(Singleton<ChestModel>.Instance.curDetailId).url;
                        }
                    }
                    InitNode(snakeId, startPos, endPos);
                }
                else
                {
                    TimerHeap.DelTimer(randomTimerId);
                }
            });
        }
    }

    void UpdateShine(string shineName)
    {
        for (int i = 0; i < bodyList.Count; i++)
        {
            bodyList[i].light.sprite = Singleton<SpriteManager>.Instance.GetSprite(shineName);
        }
    }

    /// <summary>
    /// Stops all timers and clears the speed and dead flags and overlays; it does not deactivate
    /// any objects or remove dropped lights.
    /// </summary>
    public void Hide()
    {
        TimerHeap.DelTimer(randomTimerId);
        TimerHeap.DelTimer(lightTimerId);
        TimerHeap.DelTimer(wingTimerId);
        isDead = false;
        isSpeedUp = false;
        ResetColor();
    }

    #endregion
}
