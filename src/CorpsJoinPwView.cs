/*
 * A small popup that asks for a password and sends a join request for the corps id stored in
 * CorpsModel.Instance.curJoinCid. It closes on Cancel or on a click outside it.
 */
using UnityEngine;
using Com.Data;
using Com.Game;

public class CorpsJoinPwView : BaseView<CorpsJoinPwView> {
	public override string prefabName{get{return "CorpsJoinPwView";}}
	public override bool isFullUI { get { return false; } }
	public override  bool isNeedShowBg{get{ return true;}}
	public override bool isClickEmptyClose{get { return true; } }
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }

	private UIInput m_inputPw;
	private Button m_btnSure;
	private Button m_btnCancel;

	protected override void Init ()
	{
		m_inputPw = this.FindComponent<UIInput>("inputPassword");
		m_btnSure = this.FindComponent<Button>("BtnSure");
		m_btnSure.onClick = OnClickSure;
		m_btnSure.label.text = TLanguage.GetContent(230402);

		m_btnCancel = this.FindComponent<Button>("BtnCancel");
		m_btnCancel.onClick = OnClickCancel;
		m_btnCancel.label.text = TLanguage.GetContent(230403);
	}

	private void OnClickSure(GameObject go)
	{
		// The input is submitted before its value is read. This handler does not close the view
		// after sending.
		m_inputPw.Submit();
		CorpsControl.Instance.Send2401_ApplyJoinCorps(CorpsModel.Instance.curJoinCid,m_inputPw.value);
	}

	private void OnClickCancel(GameObject go)
	{
		CloseView(0);
	}

}
