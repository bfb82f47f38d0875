/*
 * Shows the pending family invitation from FamilyModel.curInviteData each time the view opens, and
 * sends the player's answer. The args entries are used by position: 2 comes before the invite
 * text, 3 is the family name, 4 is a flag index and 1 is the family id used by the details button.
 * Sure and cancel both send AnswerInviteReq with the invitation's type, uniqueId and noticeId,
 * with answer 1 or 2; neither one closes this view.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class FamilyInviteTipView : BaseView<FamilyInviteTipView>
{
	#region base
	public override string prefabName
	{
		get { return "FamilyInviteTipView"; }
	}

	public override bool isFullUI
	{
		get { return false; }
	}

	public override bool isNeedShowBg
	{
		get { return true; }
	}

	public override ViewType viewType
	{
		get { return ViewType.NormalView; }
	}

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }
	#endregion

    #region 控件
    UILabel m_lblInviteText;
    UISprite m_spInviteFlag;
    UILabel m_lblInviteName;
    Button m_btnInviteSure;
    Button m_btnInviteCancel;
    Button m_btnInviteFamily;
    #endregion

    #region 响应
	protected override void Init()
	{
        m_lblInviteText = FindComponent<UILabel>("LblInviteText");
        m_spInviteFlag = FindComponent<UISprite>("ImgInviteFlag");
        m_lblInviteName = FindComponent<UILabel>("LblnviteName");
        m_btnInviteSure = FindComponent<Button>("BtnInviteSure");
        m_btnInviteSure.onClick = OnClickInviteSure;
        m_btnInviteSure.label.text = TLanguage.GetContent((int)TLanguageKey.SURE);
        m_btnInviteCancel = FindComponent<Button>("BtnInviteCancel");
        m_btnInviteCancel.onClick = OnClickInviteCancel;
        m_btnInviteCancel.label.text = TLanguage.GetContent((int)TLanguageKey.CANCEL);
        m_btnInviteFamily = FindComponent<Button>("GoInviteFamily");
        m_btnInviteFamily.onClick = OnClickInviteFamily;
	}
	#endregion

    #region 函数
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // args needs at least five entries, and args[4] must parse as an int or int.Parse throws.
        m_lblInviteText.text = Singleton<FamilyModel>.Instance.curInviteData.args[2] + TLanguage.GetContent((int)TLanguageKey.FAMILY_INVITE_OTHER);
        m_lblInviteName.text = Singleton<FamilyModel>.Instance.curInviteData.args[3];
        m_spInviteFlag.spriteName = FamilyModel.GetFamilyFlagIconName(int.Parse(Singleton<FamilyModel>.Instance.curInviteData.args[4]));
        // The flag is hidden, then after the 50 delay it is placed left of the family name by half
        // the label width plus 30. A 100-wide name gives x = -80.
        NGUITools.SetActive(m_spInviteFlag, false);
        TimerHeap.AddTimer(50, 0, delegate()
        {
            m_spInviteFlag.transform.localPosition = new Vector3(-(m_lblInviteName.width / 2 + 30), 10f, 0f);
            NGUITools.SetActive(m_spInviteFlag, true);
        });
    }
    #endregion

    #region 点击回调
    void OnClickInviteSure(GameObject go) //确定操作
    {
        Singleton<FamilyControl>.Instance.AnswerInviteReq(Singleton<FamilyModel>.Instance.curInviteData.type,
            Singleton<FamilyModel>.Instance.curInviteData.uniqueId, Singleton<FamilyModel>.Instance.curInviteData.noticeId,
            1);
    }

    void OnClickInviteCancel(GameObject go) //拒绝操作
    {
        Singleton<FamilyControl>.Instance.AnswerInviteReq(Singleton<FamilyModel>.Instance.curInviteData.type,
            Singleton<FamilyModel>.Instance.curInviteData.uniqueId, Singleton<FamilyModel>.Instance.curInviteData.noticeId,
            2);
    }

    void OnClickInviteFamily(GameObject go) //工会界面
    {
        // args[1] is parsed as a ulong, so a non-numeric value throws here.
        Singleton<FamilyModel>.Instance.OpenOtherFamilyView(ulong.Parse(Singleton<FamilyModel>.Instance.curInviteData.args[1]));
    }
    #endregion
}
