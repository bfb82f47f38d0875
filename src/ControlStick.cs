/*
 * A virtual joystick that turns a press, from a touch or the mouse, into a movement direction and
 * strength for the player. On press, the pointer is converted from screen pixels into UI units,
 * and the stick is either kept at its own spot or moved under the finger, depending on
 * SettingCfg.isMoveStick. While dragging, each Update clamps the knob to within actualRangeStick
 * of the background centre, writes the player's stickFace and moves the arrow. The keyboard path
 * in isPress builds the same direction from a WASD bitmask. InitSize runs 0.1 s after Awake, and
 * until then the pixel-to-UI scales stay 1. Reset returns the stick, the collider and all drag
 * state to rest.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class ControlStick : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the instance that woke last is the one exposed.
    /// </summary>
    public static ControlStick Instance;
    public Camera RelatedCamera;

    /// <summary>
    /// Centres are in UI space as produced by MousePointToUIPoint, with the origin at the top left
    /// and y growing downward; only the centres of the two rects are ever read.
    /// </summary>
    Vector2 actualCenterBg;
    Vector2 actualCenterStick;
    private Rect actualRectBg;
    private Rect actualRectStick;

    /// <summary>
    /// True while the keyboard drives the stick; Update then skips the touch and mouse path.
    /// </summary>
    bool isKeyMove;
    float actualRangeStick;
    /// <summary>
    /// Ratio of knob travel to actualRangeStick, 0 at rest and 1 at the edge or under keyboard
    /// control.
    /// </summary>
    float strength;
    /// <summary>
    /// 摇杆的按键控制。
    /// </summary>
    public bool IsKeyboard { get; set; }

    public Vector2 direction = Vector2.zero;
    /// <summary>
    /// A negative value means no finger is tracked, which lets GetTouchPosition(true) capture a new
    /// touch; Reset puts it back to -100.
    /// </summary>
    private int fingerId = -100;
    private Transform m_tranControllerButton;
    private Transform m_tranControllerBg;
    private Transform m_tranControllerBtnOriginalPos;
    //记录创建时候的屏幕宽高
    private bool _isFirstLanuch = true;
    private int screenWidth = Screen.width;
    private int screenHeight = Screen.height;

    private bool _isActive = true;
    /// <summary>
    /// Local position at Awake, restored by Reset and used to offset the collider;
    /// SetControllerStick can replace it.
    /// </summary>
    private Vector3 defaultPos = Vector3.one;
    /// <summary>
    /// Last screen-pixel position of the tracked pointer; MovePosition uses it to place the stick
    /// in world space.
    /// </summary>
    private Vector2 touchScreenPos = Vector2.one;
    /// <summary>
    /// Multiply screen pixels to get UI units.
    /// </summary>
    private float scaleX = 1f;
    private float scaleY = 1f;

    public ControlStick()
    {
        isDraging = false;
        canMove = false;
    }
    UISprite m_spControllerBG;
    UISprite m_spControllerButtonBG;
    void Awake()
    {
        Instance = this;
        RelatedCamera = World.cameraUI2;
        // Delayed so the camera and layout are ready; MousePointToUIPoint uses scales of 1 until
        // it runs.
        Invoke("InitSize", 0.1f);
        defaultPos.x = transform.localPosition.x;
        defaultPos.y = transform.localPosition.y;
        defaultPos.z = transform.localPosition.z;
        m_tranControllerButton = transform.Find("Button");
        m_tranControllerBg = transform.Find("Background");
        m_tranControllerBtnOriginalPos = transform.Find("ButtonPos");

        m_tranControllerBg.gameObject.SetActive(true);
        m_tranControllerButton.gameObject.SetActive(true);

        // Takes the first UISprite, inactive children included.
        m_spControllerBG = transform.Find("Background").GetComponentsInChildren<UISprite>(true)[0];
        m_spControllerButtonBG = transform.Find("Button").GetComponentsInChildren<UISprite>(true)[0];
        SetControllerAlpha(false);

        boxCollider = gameObject.GetComponent<BoxCollider>();
        // Kept so MovePosition can offset the collider and Reset can restore it.
        boxColliderCenter = boxCollider.center;
    }

    void InitSize()
    {
        if (screenWidth == Screen.width && screenHeight == Screen.height && !_isFirstLanuch)
            return;
 
        _isFirstLanuch = false;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        var pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // The object is moved to the screen centre for a moment; its parent-local offset there,
        // doubled and divided by the pixel size, gives UI units per pixel. For example, a local x
        // of 640 on a 1920-pixel-wide screen gives 640 / 1920 * 2 ≈ 0.667. The original position
        // is put back right after.
        transform.position = RelatedCamera.ScreenToWorldPoint(new Vector2(screenWidth / 2, screenHeight / 2));

        scaleX = System.Math.Abs(transform.localPosition.x) / screenWidth * 2;
        scaleY = System.Math.Abs(transform.localPosition.y) / screenHeight * 2;
        transform.position = pos;

        actualRangeStick = World.cfg.stickMoveRadius;

        isDraging = false;
        canMove = false;

    }
    bool dragging;
    public bool isDraging { get => dragging; set => dragging = value; }

    void OnDisable()
    {
        canMove = false; 

    }

    /// <summary>
    /// Reads the tracked pointer, clamps the knob, then takes knob minus background centre as the
    /// direction; because of the clamp, strength stays within 0..1. For example, with a range of
    /// 100 and the knob at (60, -80) from the centre, strength is 1 and the direction is (0.6,
    /// -0.8).
    /// </summary>
    void UpdateDirect()
    {
        Vector2 touchPosition = GetTouchPosition();

        ChangeStickPositon(touchPosition);
        // This is set just before the check, so the branch below runs on every call.
        canMove = true;

        if (canMove)
        {
            direction = actualCenterStick - actualCenterBg;
            strength = direction.magnitude / actualRangeStick;
            direction = direction.normalized;
            // y is negated because UI space grows downward while the angle helper expects y up.
            World.myself.controller.stickFace = (int)EntityUtils.GetEulerAngle(new Vector2(direction.x, -direction.y));

            var m_tranDist = World.cfg.stickMoveRadius * strength;
            // The knob transform uses y up, so y is flipped back; in the example it moves by (60,
            // 80) from ButtonPos.
            m_tranControllerButton.localPosition = m_tranControllerBtnOriginalPos.localPosition + new Vector3(direction.x * m_tranDist, -direction.y * m_tranDist, 0);
            // The arrow gets the unclamped distance from the touch to the centre, not the clamped
            // knob distance.
            Singleton<MainView>.Instance.MoveArrow(direction, MathUtils.Distance(touchPosition, actualCenterBg));
        }
    }

    public bool canMove { get => movable; protected set => movable = value; }
    bool movable;

    /// <summary>
    /// While dragging by pointer on mobile, a tracked finger that has left the screen triggers
    /// Reset. In every other idle or keyboard frame, the stick is dimmed and the arrow fades.
    /// </summary>
    void Update()
    {
        if (!_isActive) return;

        if (isDraging && !isKeyMove)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (GetTouchIndex() < 0)
                {
                    Reset();
                }
                else
                {
                    UpdateDirect();
                }
            }
            else
            {
                UpdateDirect();
            }
        }
        else
        {
            SetControllerAlpha(false);
            Singleton<MainView>.Instance.FadeOutArrow();
        }

    }

    /// <summary>
    /// Each masked bit is shifted down to 0 or 1 and scales one axis vector, with W as negative y
    /// in UI space. For example, W+D gives 9, which yields (1, -1) and is then normalised to about
    /// (0.707, -0.707); W+S cancels to y 0.
    /// </summary>
    void isPress()
    {
        if (curKeyCode > 0)
        {
            direction = 1f * (curKeyCode & responseKeys[KeyCode.W]) * new Vector2(0f, -1f);
            direction += 1f * ((curKeyCode & responseKeys[KeyCode.S]) >> 1) * new Vector2(0f, 1f);
            direction += 1f * ((curKeyCode & responseKeys[KeyCode.A]) >> 2) * new Vector2(-1f, 0f);
            direction += 1f * ((curKeyCode & responseKeys[KeyCode.D]) >> 3) * new Vector2(1f, 0f);
            // With two keys held, the diagonal vector is normalised to unit length, keeping its
            // direction.
            if (direction.x != 0 && direction.y != 0)
            {
                direction = direction.normalized;
            }

            World.myself.controller.stickFace = (int)EntityUtils.GetEulerAngle(new Vector2(direction.x, -direction.y));
            isDraging = true;
            canMove = true;
            isKeyMove = true;
            strength = 1f;
        }
        else
        {
            isDraging = false;
            canMove = false;
            isKeyMove = false;
            strength = 0;
        }
    }

    /// <summary>
    /// The shifts in isPress depend on these exact powers of two.
    /// </summary>
    private static readonly Dictionary<KeyCode, int> responseKeys = new Dictionary<KeyCode, int>
    {
        { KeyCode.W, 1 },
        { KeyCode.S, 2 },
        { KeyCode.A, 4 },
        { KeyCode.D, 8 }
    };

    /// <summary>
    /// Offset of length stickMoveRadius toward the player's current facing, rotated by -90 degrees;
    /// it is Vector2.one when there is no player.
    /// </summary>
    Vector2 getHeadPos()
    {
        if (World.myself != null)
        {
            Vector2 vector = EntityUtils.GetDireByFace(World.myself.controller.currFace - 90) * World.cfg.stickMoveRadius;
            return vector;
        }
        else
        {
            return Vector2.one;
        }
    }

    /// <summary>
    /// In fixed mode, the centre comes from the stick's own local position converted to UI space: a
    /// negative x wraps by the UI width, and y is measured down from the UI height. For example, x
    /// = -200 with a UI width of 1280 gives 1080. Knob and background share the centre, so the knob
    /// starts centred.
    /// </summary>
    void MovePosition(Vector2 touchPosition)
    {
        if (!SettingCfg.isMoveStick)
        {
            float x = transform.localPosition.x;
            if (x < 0) x += screenWidth * scaleX;
            Vector2 b = new Vector2(x, screenHeight * scaleY - transform.localPosition.y);
            actualRectBg.center = b;
            actualCenterBg = b;
            actualRectStick.center = b;
            actualCenterStick = b;


        }
        else
        {
            Vector2 vector = getHeadPos();
            // In follow mode, the stick jumps under the pointer, is shifted by the facing offset,
            // and the collider centre is moved back by the same amount so the collider stays over
            // its original area.
            transform.position = RelatedCamera.ScreenToWorldPoint(touchScreenPos);
            transform.localPosition = transform.localPosition + new Vector3(vector.x, -vector.y, 0);
            boxCollider.center = boxColliderCenter + defaultPos - transform.localPosition;

            Vector2 b = touchPosition + vector;
            actualRectBg.center = b;
            actualCenterBg = b;


            actualRectStick.center = b;
            actualCenterStick = b;


        }

    }

    void TouchBegin(Vector2 touchPosition)
    {
        isDraging = true;
        MovePosition(touchPosition);
        m_tranControllerButton.gameObject.SetActive(true);
        m_tranControllerBg.gameObject.SetActive(true);
        SetControllerAlpha(true);
    }

    /// <summary>
    /// On mobile with touchBegin and no tracked finger, the first touch in Began phase starts the
    /// drag and is tracked. Otherwise the tracked finger is looked up, and Vector2.zero is returned
    /// if it is gone. The desktop path always reads the mouse; other platforms return zero.
    /// </summary>
    Vector2 GetTouchPosition(bool touchBegin = false)
    {

        Vector2 touchPosition = Vector2.zero;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:

                if (touchBegin && fingerId < 0)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        Touch touch = Input.GetTouch(i);
                        if (touch.phase == TouchPhase.Began)
                        {
                            touchScreenPos = touch.position;
                            touchPosition = MousePointToUIPoint(touchScreenPos);

                            TouchBegin(touchPosition);
                            fingerId = touch.fingerId;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        Touch touch = Input.GetTouch(i);
                        if (touch.fingerId == fingerId)
                        {
                            touchScreenPos = touch.position;
                            touchPosition = MousePointToUIPoint(touchScreenPos);
                            break;
                        }
                    }
                }
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
                touchScreenPos = Input.mousePosition;
                touchPosition = MousePointToUIPoint(touchScreenPos);

                if (touchBegin) {
                    TouchBegin(touchPosition);
                }
                break;
        }
        return touchPosition;
    }

    Vector2 MousePointToUIPoint(Vector2 mousePoint)
    {
        // Flips y so the UI origin is the top-left corner.
        return new Vector2(mousePoint.x * scaleX, (screenHeight - mousePoint.y) * scaleY);
    }

    /// <summary>
    /// Clamps to the circle of radius actualRangeStick; with a range of 100, a touch at (200, 0)
    /// from the centre puts the knob at (100, 0).
    /// </summary>
    void ChangeStickPositon(Vector2 touchPosition)
    {
        Vector2 direction = touchPosition - actualRectBg.center;
        if (direction.magnitude > actualRangeStick)
        {
            direction = direction.normalized;
            direction *= actualRangeStick;
            direction = actualRectBg.center + direction;
            actualRectStick.center = direction;
            actualCenterStick = direction;
        }
        else
        {
            actualRectStick.center = touchPosition;
            actualCenterStick = touchPosition;
        }
    }
    private int curKeyCode;
    public void Reset()
    {
        // Tells the player controller the stick was released before local state is cleared.
        if (World.myself.controller != null)
        {
            (World.myself.controller as Com.Core.MySnakeController).ReleaseStick();
        }
        actualRectStick.center = actualRectBg.center;
        actualCenterStick = actualRectBg.center;
        isDraging = false;
        canMove = false;
        curKeyCode = 0;
        fingerId = -100;
        strength = 0f;
        // Any exception while restoring the transform, collider or alpha is swallowed, so the
        // state fields above stay reset.
        try
        {
            transform.localPosition = defaultPos;
            boxCollider.center = boxColliderCenter;
            m_tranControllerButton.position = m_tranControllerBtnOriginalPos.position;
            SetControllerAlpha(false);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Ignored in keyboard mode. A press captures the pointer; a release resets only on desktop,
    /// because on mobile Update resets once the tracked finger disappears.
    /// </summary>
    public void OnPress(bool isPressed)
    {
        if (!IsKeyboard)
        {
            if (isPressed)
            {
                GetTouchPosition(true);
            }
            else
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                    case RuntimePlatform.IPhonePlayer:
                        break;
                    default:
                        Reset();
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Index of the tracked finger in the current touches, or -1.
    /// </summary>
    int GetTouchIndex()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).fingerId == fingerId)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Full opacity while pressed, the configured alpha otherwise.
    /// </summary>
    void SetControllerAlpha(bool isPress)
    {
        if (isPress)
        {
            m_spControllerBG.alpha = 1;
            m_spControllerButtonBG.alpha = 1;
        }
        else
        {
            m_spControllerBG.alpha = World.cfg.stickAlpha;
            m_spControllerButtonBG.alpha = World.cfg.stickAlpha;
        }
    }

    BoxCollider boxCollider;
    Vector3 boxColliderCenter;
    /// <summary>
    /// Only replaces the rest targets used by Reset and MovePosition, with z set to 0; the stick
    /// does not move now.
    /// </summary>
    public void SetControllerStick(Vector2 pos, Vector2 boxCenter) {
        defaultPos = pos;
        boxColliderCenter = boxCenter;
    }
}
