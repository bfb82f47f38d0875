/*
 * Runs a background view on the base UI layer that is not destroyed when closed and that holds a
 * full background slot and a non-full backdrop slot. While the full slot is active, Update
 * measures the gap between the TopLeft and BottomRight anchors, writes it to World's screen size,
 * resizes both background images to match, and moves seven light sprites in small circles.
 * Clicking the non-full backdrop fires the empty-click close event. UpdateBg switches the slots
 * and panel depths, and LoadViewCallback registers this GameObject with ViewManager.
 */
using System;
using UnityEngine;
using Com.Data;

public class BackgroundView : BaseView<BackgroundView>
{
    const int LIGHT_NUM = 7;
    /// <summary>
    /// Added to each light's angle per frame as 1.5 × World.logicFrameTime; Mathf.Cos and Mathf.Sin
    /// read the angle in radians.
    /// </summary>
    const float cirleSpeed = 1.5f;

    public override string prefabName
    {
        get
        {
            return "BackgroundView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return false;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.BaseUI;
        }
    }
    public override bool isDestory
    {
        get
        {
            return false;
        }
    }

    Transform _pointer;
    UILabel lblText;
    uint _timerId;

    UISprite imgNoFullBg;
    UITexture imgFullBg;

    /// <summary>
    /// Parallel arrays indexed by light: slot i holds imgLight(i+1), its anchor point, its current
    /// angle and its orbit radius.
    /// </summary>
    Transform[] lights = new Transform[LIGHT_NUM];
    Vector3[] lightCenters = new Vector3[LIGHT_NUM];
    float[] lightAngle = new float[LIGHT_NUM];
    float[] lightRadius = new float[LIGHT_NUM];

    private Transform slotBottomRight;
    private Transform slotTopLeft;
    private GameObject slotFull;
    private GameObject slotNotFull;

    private UIPanel markPanel;              //标记窗体

    int index = 0;
    int i = 0;

    protected override void Init()
    {
        base.Init();
        imgNoFullBg = FindComponent<UISprite>("imgNoFullBg");
        imgFullBg = FindComponent<UITexture>("imgFullBg");
        slotBottomRight = FindTransform("BottomRight");
        slotTopLeft = FindTransform("TopLeft");
        slotFull = FindTransform("Full").gameObject;
        slotNotFull = FindTransform("NoFull").gameObject;
        markPanel = FindComponent<UIPanel>("NoFull");
        for (int i = 0; i < LIGHT_NUM; i++)
        {
            lights[i] = FindComponent<Transform>("imgLight" + (i + 1));
            // The world position at Init is stored as a fixed centre, and Update places each light
            // relative to it, so the motion never drifts.
            lightCenters[i] = lights[i].position;
            // Gives each light a random starting phase and a radius of 0.06 to 0.13 world units,
            // so the lights do not move in step.
            lightAngle[i] = UnityEngine.Random.Range(10f, 360f);
            lightRadius[i] = UnityEngine.Random.Range(0.06f, 0.13f);
        }
        FindComponent<Button>("imgNoFullBg").onClick = ClickBackCloseView;      //点击关闭界面
    }

    void ClickBackCloseView(GameObject go)
    {
        EventDispatcher.TriggerEvent(GameEvent.UI_ClickEmptyClose);              //模块调用，点击空白时关闭界面
    }

    public override void Update()
    {
        // Does nothing while the full slot is hidden or before Init has found the widgets.
        if (slotFull == null || !slotFull.activeInHierarchy || imgNoFullBg == null)
            return;
        // The +2 widens the anchor gap, e.g. TopLeft x = -640 and BottomRight x = 640 give a width
        // of 1282.
        World.screenWidth = (int)(slotBottomRight.localPosition.x - slotTopLeft.localPosition.x) + 2;
        World.screenHeight = (int)(slotTopLeft.localPosition.y - slotBottomRight.localPosition.y) + 2;

        imgFullBg.width = imgNoFullBg.width = World.screenWidth;
        imgFullBg.height = imgNoFullBg.height = World.screenHeight;

        for (i = 0; i < LIGHT_NUM; i++)
        {
            lightAngle[i] += cirleSpeed * World.logicFrameTime;
            // tempX and tempY are reused fields that hold each light's offset from its centre.
            tempX = Mathf.Cos(lightAngle[i]) * lightRadius[i];
            tempY = Mathf.Sin(lightAngle[i]) * lightRadius[i];
            lights[i].position = new Vector3(lightCenters[i].x + tempX, lightCenters[i].y + tempY, 0);
        }
    }

    float tempX;
    float tempY;

    public override void CloseView(float duration = 0)             //视图在子类中直接实现disable
    {
        base.CloseView(duration);
    }

    protected override void LoadViewCallback(GameObject prefab)
    {
        base.LoadViewCallback(prefab);
        ViewManager.SetBackgroundGo(gameObject);
    }

    /// <summary>
    ///  是否显示Bg界面的白图和图    ;  fullDepth panel的层级; notFullDepth pane子物体中UIMark的层级
    /// </summary>
    /// <param name="showFull"></param>
    /// <param name="showNoFull"></param>
    /// <param name="fullDepth"></param>
    /// <param name="notFullDepth"></param>
    public void UpdateBg(bool showFull, bool showNoFull, int fullDepth, int notFullDepth)
    {
        // Calls made before Init are dropped, and the requested state is not stored for later.
        if (isInited == false)
            return;
        if (slotFull == null)
            return;
        slotFull.SetActive(showFull);
        slotNotFull.SetActive(showNoFull);
        // The mark panel depth changes only when the non-full slot is shown, and the view's own
        // panel always gets fullDepth.
        if(showNoFull)
            markPanel.depth = notFullDepth;
        panel.depth = fullDepth;
    }
}
