/*
 * Shows the three conditions for writing a review, each with a status label, and a button that
 * opens the app store through SDKManager.
 */
using UnityEngine;
using Com.Data;
using Com.SDK;

/// <summary>
/// 点评界面
/// </summary>
public class ShareCommentView : BaseView<ShareCommentView>
{
    public override string prefabName { get { return "ShareCommentView"; } }
    public override bool isFullUI { get { return true; } }
    public override bool isNeedShowBg { get { return true; } }
    public override bool isMutexUI { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    private Button m_btnGoComment;

    protected override void Init()
    {
        FindComponent<Button>("BtnClose").onClick = OnClickClose;

        // For i = 0..2 the condition text uses id 240452+i, and the status reads global param
        // comment_condition_(i+1): a value of 1 picks text 240451, any other value 240450.
        for (int i = 0; i < 3; ++i)
        {
            FindComponent<UILabel>("LblCondition" + i).text = TLanguage.GetContent(240452 + i);
            int content = 240450;
            if (TGlobalParam.GetInt("comment_condition_" + (i+1)) == 1)
                content = 240451;
            else
                content = 240450;
            FindComponent<UILabel>("LblAchieve" + i).text = TLanguage.GetContent(content);
        }

        m_btnGoComment = FindComponent<Button>("BtnGoComment");
        m_btnGoComment.onClick = OnClickGoComment;
        m_btnGoComment.label.text = TLanguage.GetContent(240449);

        FindComponent<UILabel>("LblDesc").text = TLanguage.GetContent(240455);
    }

    void OnClickClose(GameObject go)
    {
        CloseView();
    }

    void OnClickGoComment(GameObject go)
    {
        SDKManager.openAppStore();
    }
}
