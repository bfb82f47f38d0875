/*
 * Drives an on-screen movement stick from raw touches: a press inside a screen rectangle starts a
 * drag owned by that finger, moves of the same finger steer it, and that finger's release resets
 * everything. Direction changes are broadcast as integer angles through the static evtDir
 * callback, while arrowEvtDir and arrowEvtEnd feed a separate arrow animation.
 * SettingCfg.isMoveStick chooses between a stick fixed at its default position and one that jumps
 * to the touch point. Scale factors measured shortly after Awake map screen pixels to local UI
 * units. Reset runs on each Scene_Enter event while the component is enabled.
 */
using System;
using UnityEngine;
public class UIJoyStick : MonoBehaviour
{
    public int mRadius = 80;

    bool isDrag = false;
    private Vector3 dirVect = new Vector3(0, 0, -1);
    private Vector3 lastCheckPos = Vector3.zero;
    private Vector3 lastDir = Vector3.zero;
    /// <summary>
    /// Finger id that currently owns the drag; -1 means no finger, and OnPointerUp restores that
    /// value.
    /// </summary>
    private float mDragTouchID = -1;

    public static UIJoyStick Instance;

    public static Action evtEnd;
    public static Action evtStart;
    public static Action<int> evtDir;

    #region 摇杆动画的回调函数
    public static Action arrowEvtEnd;
    public static Action<Vector2> arrowEvtStart;
    public static Action<Vector2, float> arrowEvtDir;
    #endregion
    public Camera RelatedCamera;
    /// <summary>
    /// Length of the last knob offset, already clamped to stickMoveRadius by OnDragDuan; reused
    /// together with lastDir when a moving stick is pressed again.
    /// </summary>
    private float lastDic;

    private Vector3 mStartPos;
    /// <summary>
    /// Screen point that OnDragDuan measures the drag direction from.
    /// </summary>
    private Vector3 mFirstPos;

    private Transform mBG;
    private Transform mCheck;

    void Awake()
    {
        Instance = this;

        RelatedCamera = World.cameraUI2;

        // InitSize runs 0.1 s later, after the rest of Awake, including the OnPointerUp call
        // below, has already run.
        Invoke("InitSize", 0.1f);

        mBG = transform.Find("Background");
        mCheck = transform.Find("Button");

        // defaultPos must be captured before OnPointerUp, which moves the stick back to it.
        defaultPos.x = this.transform.localPosition.x;
        defaultPos.y = this.transform.localPosition.y;
        defaultPos.z = this.transform.localPosition.z;

        mStartPos = mBG.transform.localPosition;
        OnPointerUp(true);
    }

    void InitSize()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        defaultWorldPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
        // Temporarily moves the stick to the world point of the screen's top-right corner so that
        // its local position gives local units per pixel; a corner at local (960, 540) on a
        // 1920x1080 screen gives 0.5 on both axes. The position is restored right after.
        this.transform.position = RelatedCamera.ScreenToWorldPoint(new Vector2(screenWidth, screenHeight));

        scaleX = this.transform.localPosition.x / screenWidth;
        scaleY = this.transform.localPosition.y / screenHeight;
        this.transform.position = defaultWorldPos;

        SetControllerStick(defaultPos, SettingCfg.isRightMode);
    }
    private float scaleX = 1;
    private float scaleY = 1;
    private int screenWidth = Screen.width;
    private int screenHeight = Screen.height;
    /// <summary>
    /// 计算手机分辨率（screen.width，screen.height）和NGUI显示坐标UI2D的比例(x,y)
    /// </summary>
    private Vector2 touchScreenPos = Vector2.one;
    private Vector3 defaultPos = Vector3.one;
    private Vector3 defaultWorldPos = Vector3.one;

    void OnEnable()
    {
        EventDispatcher.AddEventListener(GameEvent.Scene_Enter, OnEnterGameScene);
    }
    void OnDisable()
    {
        EventDispatcher.RemoveEventListener(GameEvent.Scene_Enter, OnEnterGameScene);
    }

    private void OnEnterGameScene()
    {
        Reset();
    }
    private void Reset()
    {
        ResetLastPos();
        OnPointerUp(true);
        // Also releases the stick on the local player's controller, which is cast to
        // MySnakeController.
        if (World.myself.controller != null)
        {
            (World.myself.controller as Com.Core.MySnakeController).ReleaseStick();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!enabled)
        {
            return;
        }
        //只处理摇杆，改动原游戏逻辑
        if (Input.touchCount > 0)
        {
            // A Began touch inside stickRect can start a drag, while Moved and Ended touches count
            // only for the finger stored in mDragTouchID.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (stickRect.Contains(Input.GetTouch(i).position))
                        OnPointerDown(Input.GetTouch(i).position, Input.GetTouch(i).fingerId);
                }
                else if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    if (isDrag && mDragTouchID == Input.GetTouch(i).fingerId)
                    {
                        OnDragDuan(Input.GetTouch(i).position);
                    }
                }
                else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (mDragTouchID == Input.GetTouch(i).fingerId)
                    {
                        OnPointerUp();
                    }
                }
            }
        }
    }

    public static void HandshankMove(float x, float y)
    {
        Vector3 tempPos = new Vector3(x, y, 0);
        // A zero input normalizes to the zero vector, and the angle is truncated to int before
        // evtDir receives it.
        var parentDirVec = (tempPos - Vector3.zero).normalized;

        if (null != evtDir)
        {
            evtDir((int)EntityUtils.GetEulerAngle(new Vector2(parentDirVec.x, parentDirVec.y)));
        }
    }

    private Vector2 MousePointToUIPoint(Vector3 mousePoint)
    {
        // Flips y because touch coordinates start at the bottom: with screenHeight 1080, y 80 and
        // scaleY 0.5, the resulting y is 500.
        return new Vector2(mousePoint.x * scaleX, (screenHeight - mousePoint.y) * (scaleY));
    }

    public void OnPointerDown(Vector3 mousePos, float touchID)
    {
        // A second press is ignored both for the finger already dragging and for any other finger
        // while a drag is active.
        if (mDragTouchID == touchID)
            return;
        else if (isDrag)//当前正在拖拽中
            return;

        touchScreenPos = mousePos;
        if (!mBG.gameObject.activeSelf)
            mBG.gameObject.SetActive(true);
        if (!mCheck.gameObject.activeSelf)
            mCheck.gameObject.SetActive(true);

        isDrag = true;
        mDragTouchID = touchID;

        #region 特殊处理，摇杆需要固定在一个位置，并且和摇杆走路的方向一致
        Vector2 temp = Vector2.zero;
        if (!SettingCfg.isMoveStick)
        {
            // Fixed stick: the direction runs from the stick's own centre to the touch, and the
            // knob is placed stickMoveRadius along it, so any press points the knob at once.
            mFirstPos = RelatedCamera.WorldToScreenPoint(transform.position);
            temp = (RelatedCamera.ScreenToWorldPoint(mousePos) - transform.position).normalized;
            MovePosition(MousePointToUIPoint(touchScreenPos), temp);

            #region 标记方向与跳跃按钮方向一致
            lastCheckPos = new Vector3(temp.x * World.cfg.stickMoveRadius, temp.y * World.cfg.stickMoveRadius, 0);
            mCheck.transform.localPosition = lastCheckPos;
            #endregion
            evtDir((int)EntityUtils.GetEulerAngle(new Vector2(temp.x, temp.y)));

            // y is negated for the arrow callback, and its radius comes from the screen distance
            // between the touch and the stick centre.
            arrowEvtDir(new Vector2(temp.x, -temp.y), GetArrowMoveRadius(MathUtils.Distance(mousePos, mFirstPos)));
        }
        else
        {
            //原地跳时，取原来的值
            mCheck.transform.localPosition = lastCheckPos;
            // Moving stick: the previous offset is replayed, capped by stickMoveCenterDistance
            // when that is positive; lastDir (1,0), lastDic 50 and a cap of 30 give tempPos
            // (30,0).
            if (World.cfg.stickMoveCenterDistance > 0)
                lastDic = Mathf.Min(World.cfg.stickMoveCenterDistance, lastDic);
            var tempPos = lastDir * lastDic;
            // Shifting the reference point back by the old offset keeps the steering direction
            // unchanged at the moment of the new press.
            mFirstPos = mousePos - tempPos;
            MovePosition(MousePointToUIPoint(touchScreenPos), new Vector2(-tempPos.x, tempPos.y));

            arrowEvtDir(new Vector2(tempPos.x, -tempPos.y), GetArrowMoveRadius(tempPos.magnitude));
        }
        #endregion
    }

    private void MovePosition(Vector2 touchPosition, Vector2 dire)
    {
        if (!SettingCfg.isMoveStick)
        {
            this.transform.localPosition = defaultPos;
        }
        else
        {
            // Moving mode places the stick at the stored touchScreenPos and then offsets it; with
            // dire = (-tempPos.x, tempPos.y) from OnPointerDown, the net shift is -tempPos.
            this.transform.position = RelatedCamera.ScreenToWorldPoint(touchScreenPos);
            this.transform.localPosition = this.transform.localPosition + new Vector3(dire.x, -dire.y, 0);
        }
    }

    public void OnPointerUp(bool force = false)
    {
        isDrag = false;
        mDragTouchID = -1;
        // Knob and background return to the background's Awake position and the stick returns to
        // defaultPos; both end callbacks fire even if no drag was active.
        mCheck.transform.localPosition = mStartPos;
        mBG.transform.localPosition = mStartPos;
        this.transform.localPosition = defaultPos;
        //play uievt
        if (null != evtEnd)
        {
            evtEnd();
        }

        if (arrowEvtEnd != null)
        {
            arrowEvtEnd();
        }
    }

    private void OnDragDuan(Vector3 DragPos)
    {
        // Moves outside stickRect are dropped, so the knob keeps its last pose until the finger
        // returns or lifts.
        if (!stickRect.Contains(DragPos))
            return;
        Vector3 dir = DragPos - mFirstPos;
        if (dir != Vector3.zero)
        {
            lastDir = dir.normalized;

            float preDis = dir.magnitude;
            //摇杆固定了摇杆移动的距离
            lastDic = Mathf.Min(preDis, World.cfg.stickMoveRadius);
            lastCheckPos = lastDir * lastDic;
            mCheck.transform.localPosition = lastCheckPos;

            evtDir((int)EntityUtils.GetEulerAngle(new Vector2(lastDir.x, lastDir.y)));

            arrowEvtDir(new Vector2(lastDir.x, -lastDir.y), GetArrowMoveRadius(preDis));
        }
    }

    private const float ARROW_DIST_RATE = 1.20f;
    private const float ARROW_MAX_DIST_HEIGHT_RATE = 0.35f;
    private float GetArrowMoveRadius(float dist)
    {
        // Scales by 1.2 and caps at 35% of the screen height: with a height of 1080, 300 becomes
        // 360, while 400 gives 480 and is capped at 378.
        dist *= ARROW_DIST_RATE;

        if (dist > World.screenHeight * ARROW_MAX_DIST_HEIGHT_RATE)
            dist = World.screenHeight * ARROW_MAX_DIST_HEIGHT_RATE;

        return dist;
    }

    private Rect stickRect;//搖桿的矩形區域
    public void SetControllerStick(Vector2 pos, bool isRight)
    {
        defaultPos = pos;
        this.isRight = isRight;
        // The touch area reaches 100 px past the left and bottom edges; on 1920x1080 it is 1444
        // wide and 1028.8 high, starting at x 576 in right mode and at x -100 otherwise.
        rectWid = Screen.width * 0.7f + 100;
        rectHig = Screen.height * 0.86f + 100;
        if (isRight)
        {
            stickRect = new Rect(Screen.width * 0.3f, -100, rectWid, rectHig);
        }
        else
        {
            stickRect = new Rect(-100, -100, rectWid, rectHig);
        }
    }

    private bool isMouseClick;
    private float longPressMouseTime;
    private bool isReqSpeedUp;
    private bool isRight;
    private float rectWid;
    private float rectHig;
    private void DrawRect()
    {
    }

    public void ResetLastPos()
    {
        // Clearing these makes the next moving-stick press replay a zero offset, so the stick
        // centres on the touch.
        lastCheckPos = Vector2.zero;
        lastDir = Vector3.zero;
    }
}
