/*
 * Shows a modal busy indicator: a pointer spun by a repeating timer, a caption, and a full-screen
 * collider behind them that catches input. Opening the view starts a timer that closes it on its
 * own, and closing the view cancels that timer.
 */
using UnityEngine;

public class WaitingView : BaseView<WaitingView>
{
    private Transform _pointer;
    private UILabel lblText;

    public override string prefabName { get { return "WaitingView"; } }

    public override bool isFullUI { get { return false; } }

    public override bool isCloseMainUI { get { return false; } }

    public override bool isNeedShowBg { get { return false; } }

    public override bool isHideFxWhenOpen { get { return false; } }

    public override bool isNeedUpdateLastTopUIWhenClose { get { return false; } }

    public override ViewType viewType { get { return ViewType.NormalView; } }

    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }

    public override bool isDestory { get { return false; } }

    private uint _timerId;

    protected override void Init()
    {
        base.Init();
        _pointer = FindTransform("pointer");
        lblText = FindComponent<UILabel>("LblText");
        // Repeats with an interval of 40. Each tick turns the pointer -30 degrees about z, so 12
        // ticks make one full turn. Cirling only rotates while the view is open.
        TimerHeap.AddTimer(0, 40, Cirling);
        // An invisible blocker 1.5 times the screen size with a BoxCollider, so clicks aimed
        // behind the view hit it instead. It is put on the view's layer.
        GameObject bg = new GameObject();
        bg.name = "bg_mark";
        bg.transform.parent = transform;
        bg.transform.localScale = new Vector3(Screen.width * 1.5f, Screen.height * 1.5f);
        bg.AddComponent<BoxCollider>();
        bg.AddComponent<UISprite>();
        bg.transform.localPosition = Vector3.zero;
        UIUtils.SetLayer(bg, layerType);
        SetActive(false);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        SetActive(true);
    }

    /// <summary>
    /// Cancels the auto-close timer so it cannot fire after the view is closed by hand.
    /// </summary>
    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
        TimerHeap.DelTimer(_timerId);
    }

    private void Cirling()
    {
        if (isOpened && _pointer != null)
        {
            _pointer.Rotate(0, 0, -30f);
        }
    }

    /// <summary>
    /// Removes any pending auto-close timer. Only when the view is open does it start a new one
    /// that closes the view after 10000.
    /// </summary>
    private void SetActive(bool isShow)
    {
        TimerHeap.DelTimer(_timerId);
        if (isOpened)
        {
            _timerId = TimerHeap.AddTimer(10000, 0, () => CloseView());
        }
    }

    public void SetText(string text)
    {
        lblText.text = text;
    }
}
