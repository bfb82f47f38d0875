/*
 * Shows a closable popup whose title and body come from language-table ids. ShowDescView stores
 * both ids and opens the view if it is not already open. HanderAfterOpenView then looks up the
 * texts and resizes the scroll area to fit the body.
 */
using Com.Data;
using UnityEngine;

public class CommonDescView : BaseView<CommonDescView>
{
    public override string prefabName { get { return "CommonDescView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }

    public override bool isHideFxWhenOpen { get { return true; } }

    public override bool isClickEmptyClose { get { return true; } }

    Button m_btnClose;
    UILabel m_lblTitle;
    UILabel m_lblContend;
    BoxCollider m_boxNotice;
    UIScrollView m_svText;

    /// <summary>
    /// Language ids for the title and body; they stay zero until ShowDescView sets them.
    /// </summary>
    int title = 0;
    int contend = 0;

    protected override void Init()
    {

        m_btnClose = this.FindComponent<Button>("BtnClose");
        m_btnClose.onClick += ClickClose;
        m_lblTitle = this.FindComponent<UILabel>("DescViewTitle");
        m_lblContend = this.FindComponent<UILabel>("LblDescText");
        m_boxNotice = this.FindComponent<BoxCollider>("ContendItem");
        m_svText = this.FindComponent<UIScrollView>("TextList");

        m_btnClose.label.text = TLanguage.GetContent(240215);
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        m_lblTitle.text = TLanguage.GetContent(title);
        m_lblContend.text = TLanguage.GetContent(contend);
        // The collider is 800 wide and as tall as the rendered text, so the scroll view's drag
        // area covers the whole body; the scroll view is then recomputed and moved back to its
        // start.
        var h = m_lblContend.height;
        m_boxNotice.size = new Vector3(800, h, 0);
        m_svText.UpdatePosition();
        m_svText.ResetPosition();
    }

    private void ClickClose(GameObject go)
    {
        CloseView();
    }

    public void ShowDescView(int title, int contend)
    {
        this.title = title;
        this.contend = contend;

        if (!isOpened)
            OpenView();
    }
}
