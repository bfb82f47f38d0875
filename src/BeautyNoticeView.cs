/*
 * Shows a small popup on the UI2 layer, without a background or full-screen mode, that fills three
 * text lines and shows one of two flower sprites according to a result code. Init binds the
 * labels, sprites and close button by child name, so SetData only works once Init has run. The
 * close button simply closes the view.
 */
using UnityEngine;
using Com.Data;

public class BeautyNoticeView : BaseView<BeautyNoticeView>
{
    public override string prefabName
    {
        get
        {
            return "BeautyNoticeView";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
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

    private UILabel lblTips1;
    private UILabel lblTips2;
    private UILabel lblTips3;
    private UISprite spFlower2;
    private UISprite spFlower3;
    private Button btnClose;


    protected override void Init()
    {
        lblTips1 = FindComponent<UILabel>("LblTips1");
        lblTips2 = FindComponent<UILabel>("LblTips2");
        lblTips3 = FindComponent<UILabel>("LblTips3");

        spFlower2 = FindComponent<UISprite>("ImgFlower2");
        spFlower3 = FindComponent<UISprite>("ImgFlower3");

        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick = ClickBtnClose;

    }

    /// <summary>
    /// Each label is filled by formatting a language template with one number, for example result 1
    /// and rank 5 puts 5 into the {0} slot of template 241157. Both cases use template 241158 for
    /// the previous count. A result other than 0 or 1 matches no case, so the labels and sprites
    /// keep whatever they showed before.
    /// </summary>
    public void SetData(byte result, ushort rank,uint countPre,uint countNow)
    {
        switch (result)
        { 
            case 0:
                lblTips1.text = string.Format(TLanguage.GetContent(241183),rank);
                lblTips2.text = string.Format(TLanguage.GetContent(241158), countPre);
                lblTips3.text = string.Format(TLanguage.GetContent(241185), countNow);
                // Result 0 hides the second flower and shows the third; result 1 does the reverse.
                NGUITools.SetActive(spFlower2, false);
                NGUITools.SetActive(spFlower3, true);
                break;

            case 1:
                lblTips1.text = string.Format(TLanguage.GetContent(241157), rank);
                lblTips2.text = string.Format(TLanguage.GetContent(241158), countPre);
                lblTips3.text = string.Format(TLanguage.GetContent(241159), countNow);
                NGUITools.SetActive(spFlower2, true);
                NGUITools.SetActive(spFlower3, false);
                break;
        }

    }
    private void ClickBtnClose(GameObject go)
    {
        CloseView();
    }
}
