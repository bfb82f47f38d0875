/*
 * Scrolls a single line of notice text from right to left across a background strip, then closes
 * itself. UpdateNotice places the label at the strip's right edge, and each Update moves it left
 * by the configured speed times the frame time. Once the label's right end has passed the strip's
 * left edge, the ticker hides and closes.
 */
using Com.Data;
using UnityEngine;

public class NoticeTickerView : BaseView<NoticeTickerView>
{
    public override string prefabName { get { return "NoticeTickerView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return false; } }
    public override bool isCloseMainUI { get { return false; } }
    public override bool isHideFxWhenOpen { get { return false; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }

    private GameObject goNotice;
    private UILabel lblNotice;
    private float noticeBgWidth;

    private float noticeX;
    private float notceEndX;
    private bool isNotice;

    protected override void Init()
    {
        goNotice = FindTransform("Notice").gameObject;
        goNotice.SetActive(false);
        lblNotice = this.FindComponent<UILabel>("lblNotice");
        NGUITools.SetActive(this.FindComponent<UISprite>("noticeBg"),false);
        // The strip width is read once here and sets both the start and end positions of every
        // notice.
        noticeBgWidth = this.FindComponent<UISprite>("noticeBg").width;
    }

    public override void Update()
    {
        base.Update();
        UpdateNoticePos();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
    }

    public override void CloseView(float duration = 0)
    {
        // Closing is refused while a notice is scrolling; UpdateNoticePos clears isNotice first,
        // so its own close goes through.
        if (!isNotice)
        {
            base.CloseView(duration);
        }
    }

    public void UpdateNotice(string notice)
    {
        // Notices that arrive before the view is open and loaded are dropped.
        if (!isOpened || !isLoaded) return;
    
        isNotice = true;
        goNotice.SetActive(true);
        lblNotice.text = notice;
        noticeX = noticeBgWidth / 2;
        // For example, a 600-wide strip and a 400-wide label start at 300 and finish once below
        // -710.
        notceEndX = -(noticeBgWidth / 2 + lblNotice.width + 10);
        lblNotice.transform.localPosition = new Vector3(noticeX, 0, 0);
    }

    private void UpdateNoticePos()
    {
        if (!isNotice) return;
        noticeX -= World.cfg.noticeSpeed * World.logicFrameTime;
        lblNotice.transform.localPosition = new Vector3(noticeX, 0, 0);

        if (noticeX < notceEndX)
        {
            isNotice = false;
            goNotice.SetActive(false);
            CloseView();
        }
    }
}
