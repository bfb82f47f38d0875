/*
 * Runs a debug overlay on the top UI layer that shows an FPS text readout, a debug log line and
 * two live line graphs, one for frame rate and one for network delay. FPSView finds its widgets in
 * Init and builds one LineGraph for each metric. It then passes text and samples from callers to
 * these widgets, and its text setters do nothing until the view is both opened and loaded. Each
 * LineGraph keeps a rolling window of up to 90 samples. On every AddData it rescales the window to
 * its current maximum and repositions a pool of pre-made sprite segments and axis labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

// FPS显示服务器信息
public class FPSView :BaseView<FPSView>
{
    public override string prefabName
    {
        get
        {
            return "FPSView";
        }
    }

    /// <summary>
    /// These flags turn off fullscreen, background, mutual exclusion, main-UI closing, destruction
    /// on close, effect hiding and top-UI refresh, so the overlay can stay layered above other
    /// views.
    /// </summary>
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
    public override bool isMutexUI
    {
        get
        {
            return false;
        }
    }
    public override bool isCloseMainUI
    {
        get
        {
            return false;
        }
    }
    public override bool isDestory
    {
        get
        {
            return false;
        }
    }
    public override bool isHideFxWhenOpen
    {
        get
        {
            return false;
        }
    }
    public override bool isNeedUpdateLastTopUIWhenClose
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
            return ViewLayer.TopUI;
        }
    }

    private UILabel lblDebugLog;
    private UILabel lblDebugFps;
    private UISprite imgDebugFps;
    /// <summary>
    /// Stores the visibility computed by UpdateVisible, which HanderAfterOpenView applies again
    /// each time the view opens.
    /// </summary>
    private bool needShow;
    private GameObject goDebug;
    private GameObject goFps;
    private Button button;

    private LineGraph lineFps;
    private LineGraph lineNetwork;

    protected override void Init()
    {
        lblDebugLog = FindComponent<UILabel>("LblDebug");
        lblDebugLog.text = "";
        lblDebugLog.maxLineCount = 0;
        lblDebugFps = FindComponent<UILabel>("LblFps");
        lblDebugFps.maxLineCount = 0;
        lblDebugFps.supportEncoding = true;
        imgDebugFps = FindComponent<UISprite>("ImgDebug");
        button = FindComponent<Button>("Debug");

        lineFps = new LineGraph("fps", FindTransform("LineFps"));
        lineNetwork = new LineGraph("network", FindTransform("LineNetwork"));

        // Applies visibility and monitor state once the widgets exist; UpdateVisible changes
        // nothing unless the view is already opened and loaded.
        UpdateVisible(false);
        UpdateMonitor();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // Depth is reset to 900 on every open, and UpdateDepth can override it afterwards.
        panel.depth = 900;
        gameObject.SetActive(needShow);
    }

    public void UpdateVisible(bool isShowLoginBtn)
    {
        if (!isOpened || !isLoaded)
            return;
        // Outside the formal server the overlay can always show; on the formal server the
        // World.tswitch.isOpenFps flag decides.
        needShow = AppStart.IsFormalServer ? World.tswitch.isOpenFps : true;
        // When the login button is shown, the overlay is hidden in both cases.
        needShow = needShow && !isShowLoginBtn;
        gameObject.SetActive(needShow);
    }
    public void UpdateMonitor()
    {
        // The single GmCfg.isShowMonitor flag shows or hides both graphs together.
        lineFps.SetActive(GmCfg.isShowMonitor);
        lineNetwork.SetActive(GmCfg.isShowMonitor);
    }

    public void UpdateFps(string text)
    {
        if (!isOpened || !isLoaded)
            return;

        if (lblDebugFps == null)
            return;

        lblDebugFps.text = text;
        // The background follows the label size, so a 120x40 label gives a 130x30 sprite.
        imgDebugFps.width = lblDebugFps.width + 10;
        imgDebugFps.height = lblDebugFps.height - 10;
    }
    public void UpdateDebugText(string text)
    {
        if (!isOpened || !isLoaded)
            return;

        lblDebugLog.text = text;
    }

    public void UpdateDepth(int depth)
    {
        // Unlike the text setters, this only needs the view to be opened and to have a panel; it
        // does not check isLoaded.
        if (!isOpened||panel==null)
            return;
        panel.depth = depth;
    }
    public void AddFpsData(int fps)
    {
        // The null checks let samples arrive before Init has created the graphs; such samples are
        // dropped.
        if (lineFps != null)
            lineFps.AddData(fps);
    }
    public void AddNetworkData(int delay)
    {
        if (lineNetwork != null)
            lineNetwork.AddData(delay);
    }

    public override void Destory()
    {
        base.Destory();
        lineFps.Destory();
        lineNetwork.Destory();
    }
}

public class LineGraph : ItemView
{
    private int yMarkNum = 4;//y份数
    private int xMarkNum = 1;//x分份数
    private int xMax = 600;//x坐标长度 五分钟
    private int yMax = 100;// y坐标长度
    private int xSpace = 20;//x轴起始位置
    private int dataCount = 90;//记录数量

    //名字
    private UILabel lblName;
    //原点
    private UILabel lbl00;

    private GameObject cloneImgMarkX;
    private GameObject cloneImgMarkY;
    private GameObject cloneLine;

    private UILabel cloneLblX;
    private UILabel cloneLblY;

    private GameObject goCoordX;//x轴
    private GameObject goCoordY;//y轴
    private GameObject goData;//数据

    //x 轴坐标列表
    private List<UILabel> xLblList = new List<UILabel>();
    //y 轴坐标列表
    private List<UILabel> yLblList = new List<UILabel>();

    /// <summary>
    /// Holds at most dataCount samples, oldest first, and sample i is drawn by lineList[i].
    /// </summary>
    Queue<float> dataQueue=new Queue<float>();

    /// <summary>
    /// Starts high so the first sample always replaces it; UpdateLine resets both bounds before
    /// each scan.
    /// </summary>
    float minData = 1000000f;
    float maxData = 0;

    uint updateLineTimerId;

    /// <summary>
    /// A pool of dataCount segment sprites that InitLine creates once.
    /// </summary>
    List<UISprite> lineList = new List<UISprite>();

    /// <summary>
    /// Binds to an existing prefab subtree and hides the template objects, so only the clones made
    /// from them appear.
    /// </summary>
    public LineGraph(string name, Transform trans)
    {
        transform = trans;
        FillNameData(transform);
        lblName = FindComponent<UILabel>("LblName");
        lblName.text = name;
        lbl00 = FindComponent<UILabel>("Lbl00");
        lbl00.SetActive(false);
        goData = FindTransform("Data").gameObject;
        goCoordX = FindTransform("CoordX").gameObject;
        goCoordY = FindTransform("CoordY").gameObject;

        cloneImgMarkX = FindTransform("ImgXMark").gameObject;
        cloneImgMarkY = FindTransform("ImgYMark").gameObject;
        cloneLine = FindTransform("line").gameObject;
        cloneLblX = FindComponent<UILabel>("LblX");
        cloneLblY = FindComponent<UILabel>("LblY");

        cloneImgMarkX.SetActive(false);
        cloneImgMarkY.SetActive(false);
        cloneLblX.SetActive(false);
        cloneLblY.SetActive(false);
        cloneLine.SetActive(false);

        InitCoords();
        InitLine();
    }

    public void Destory()
    {
    }

    private void InitCoords()
    {
        // With one division, xSecond is 600, which gives two marks at x=20 and x=620 labelled 600
        // and 1200 until UpdateYMark replaces both with clock times.
        int xSecond =xMax/xMarkNum;
        //x轴坐标
        for (int i = 0; i <= xMarkNum; i++)
        {
            GameObject imgMarkX = GameObject.Instantiate(cloneImgMarkX) as GameObject;
            imgMarkX.SetActive(true);
            imgMarkX.transform.parent = goCoordX.transform;
            imgMarkX.transform.localScale = Vector3.one;
            imgMarkX.transform.localPosition = new Vector3(i * xSecond + xSpace, 0);

            GameObject goLblX = GameObject.Instantiate(cloneLblX.gameObject) as GameObject;
            goLblX.SetActive(true);
            goLblX.transform.parent = goCoordX.transform;
            goLblX.transform.localScale = Vector3.one;
            goLblX.transform.localPosition = new Vector3(i * xSecond + xSpace, -8);
            xLblList.Add(goLblX.GetComponent<UILabel>());

            xLblList[i].text = ((i + 1) * xSecond).ToString();
        }


        //y轴坐标
        int ySecond = yMax / yMarkNum;
        // ySecond is 25, giving rows at heights 25, 50, 75 and 100.
        for (int i = 0; i < yMarkNum; i++)
        {
            // n runs 0, 2, …, 62, which places 32 dots per row: the first at x=0, then from x=20
            // to x=620 every 20.
            for (int n = 0; n <= xMax / 10 + 2; n += 2)
            {
                GameObject imgMarkY = GameObject.Instantiate(cloneImgMarkY) as GameObject;
                imgMarkY.SetActive(true);
                imgMarkY.transform.parent = goCoordY.transform;
                imgMarkY.transform.localScale = Vector3.one;
                if (n == 0)
                    imgMarkY.transform.localPosition = new Vector3(0, (i+1) * ySecond);
                else
                    imgMarkY.transform.localPosition = new Vector3((n - 2) * 10 + xSpace, (i + 1) * ySecond);

            }
            // The y labels start as 25 to 100 and are rewritten by UpdateYMark whenever the graph
            // redraws.
            GameObject goLblY = GameObject.Instantiate(cloneLblY.gameObject) as GameObject;
            goLblY.SetActive(true);
            goLblY.transform.parent = goCoordX.transform;
            goLblY.transform.localScale = Vector3.one;
            goLblY.transform.localPosition = new Vector3(-2, (i + 1) * ySecond);
            yLblList.Add(goLblY.GetComponent<UILabel>());

            yLblList[i].text = ((i+1) * ySecond).ToString();
        }
    }
    private void InitLine()
    {
        // Creating every segment up front means UpdateLine only moves, resizes and shows existing
        // sprites.
        for (int i = 0; i < dataCount; i++)
        {
            GameObject line = GameObject.Instantiate(cloneLine) as GameObject;
            line.SetActive(false);
            line.transform.parent = goData.transform;
            line.transform.localScale = Vector3.one;
            line.transform.localPosition = new Vector3(0, 0);
            lineList.Add(line.GetComponent<UISprite>());
        }
    }

    public void AddData(float data)
    {
        // Keeps the window at dataCount samples, so the 91st sample pushes out the oldest.
        if (dataQueue.Count >= dataCount)
        {
            dataQueue.Dequeue();
        }
        dataQueue.Enqueue(data);
        UpdateLine();
    }

    private void UpdateLine()
    {
        // With fewer than two samples, including after Clear, the method returns before touching
        // any segment, so the segments keep their last drawn layout.
        if (dataQueue.Count < 2)
            return;           
        int itemWidth = xMax / dataCount;

        float[] list = dataQueue.ToArray();
        int len = list.Length;
        maxData = 0;
        minData = 1000000f;
        for (int i = 0; i < len; i++)
        {
            if (list[i] > maxData)
                maxData = list[i];
            if (list[i] < minData)
                minData = list[i];
        }

        // If every sample is zero or negative there is no redraw, which also keeps maxData from
        // being a zero divisor below.
        if (maxData <= 0)
            return;
        int max = (int)maxData;
        if (max % 10 > 0)
            max = max - max % 10 + 10;
        else
            max = max - max % 10;
        UpdateYMark(maxData, minData);

        // For the samples 30, 60 and 45, maxData is 60 and the step is 600/3 = 200, giving
        // segments at x 20, 220 and 420, heights 50, 100 and 75, each 200 wide; with 90 samples
        // the integer step is 6.
        for (int i = 0; i < len; i++)
        {
            lineList[i].transform.localPosition = new Vector3(xMax / len * i + xSpace, yMax * list[i] / maxData);
            lineList[i].width = xMax / len;
            lineList[i].SetActive(true);
        }
    }

    private void UpdateYMark(float max, float min)
    {
        for (int i = 0; i < yMarkNum; i++)
        {
            // For a max of 60 the labels read 15, 30 and 45, and the top label shows the unrounded
            // max, 60.
            if (i == yMarkNum - 1)
                yLblList[i].text = max.ToString();
            else
                yLblList[i].text = ((int)((i + 1)*(max / yMarkNum))).ToString();
        }

        // The x-axis ends show the clock time dataCount seconds ago and the time now, formatted as
        // HH:mm:ss with invariant culture.
        DateTime now = DateTime.Now;
        DateTime begin = DateTime.Now.AddSeconds(-dataCount);
        xLblList[0].text = begin.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        xLblList[xLblList.Count - 1].text = now.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        
    }

    public void Clear()
    {
        // Empties the window so that the next samples start a fresh scale.
        dataQueue.Clear();
        UpdateLine();
    }
}
