/*
 * Builds and runs a chat panel that slides in from the side, using NGUI, from a prefab placed
 * under the UI Root. Sub-views and a tip box are wired in, then driven by Update and LateUpdate;
 * these are plain public methods, so nothing animates unless an owner calls them. The open button
 * sets isMove, and Update moves ChatRoot by MOVESTEP per call until it passes the shown or hidden
 * x. Show or Hide then snaps the panel into place and flips state. They also pair DoHandle and
 * CancelHandle, which register or cancel dispatcher listeners and forward to every sub-view.
 */
using UnityEngine;
using System.Collections.Generic;

using DORVOZA.CCHalf.Util;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Controller;
using Userself = DORVOZA.Common.Userself;

namespace DORVOZA.CCHalf.UI
{
	public class CSChatSystemView
	{
		/// <summary>
		/// Local x distance between the hidden position (x) and the shown position (x + width).
		/// </summary>
		private const float width = 540f;
		/// <summary>
		/// Pixels moved per Update call: 540 / 20 gives 27 calls for a full slide.
		/// </summary>
		private const int MOVESTEP = 20;
		
		private GameObject gameObject;
		private Transform transform;

		private ChatSystemState state;
		private bool isMove;
		private float x;
		/// <summary>
		/// Countdown set to 1 in Init: the first Update leaves it at 0, and the second makes it -1
		/// and calls Hide.
		/// </summary>
		private int cnt;

		private UIButton btn_View;
		private GameObject go_NewsRedPoint;
		private UISprite sp_ViewBtn;
		
		private GameObject go_View;

		private CSTipBox tipBox;
		private CSHornSubView hornSubView;
		private CSHornSendSubView hornSendSubView;
		private UILabel hornCount;

		private List<CSBaseSubView> subViewList = new List<CSBaseSubView>();
		
		#region 类方法
		public CSChatSystemView (GameObject go)
		{
			// With a null go nothing is built and no fields are assigned.
			if (go != null) {
				GameObject uiroot = GameObject.Find("UI Root");
				if (uiroot == null){
					uiroot = NGUITools.CreateUI(false).gameObject;
				}
				this.gameObject = go;
				this.transform = go.transform;
				// Passing false keeps the prefab's local layout relative to the UI Root.
				this.transform.SetParent(uiroot.transform, false);

				this.Init();
				UICamera.onScreenResize += OnScreenChange;
				
				this.gameObject.SetActive(true);
				// Registers listeners and sub-view handlers before the delayed Hide in Update
				// settles the state.
				DoHandle();
			}
		}

		private void Init()
		{
			this.btn_View = transform.Find("OpenBtnContainer/OpenBtn").GetComponent<UIButton>();
			go_NewsRedPoint = transform.Find("OpenBtnContainer/OpenBtn/RedPoint").gameObject;
			go_NewsRedPoint.SetActive(false);
			this.sp_ViewBtn = this.btn_View.GetComponent<UISprite>();
			go_View = transform.Find("ChatRoot").gameObject;
			// Hidden x taken from the prefab; every snap and slide target is derived from it.
			x = go_View.transform.localPosition.x;
			
			var bottomInputView = new CSBottomInputSubView(transform.Find("ChatRoot/BottomInputPanel").gameObject, this);
			var chatTopView = new CSChatTopSubView(transform.Find("ChatRoot/ChatTopView").gameObject, this);

			tipBox = new CSTipBox(transform.Find("ChatRoot/TipPanel/TipBg").gameObject);
			hornSubView = new CSHornSubView(transform.Find("ChatRoot/HornPanel").gameObject, this);
			hornSendSubView = new CSHornSendSubView(transform.Find("ChatRoot/HornSendPanel").gameObject, this);

			var hornBtn = transform.Find("ChatRoot/BottomInputPanel/BottomInput/HornBtn").GetComponent<UIButton>();
			hornCount = transform.Find("ChatRoot/BottomInputPanel/BottomInput/HornBtn/Count").GetComponent<UILabel>();
			
			hornBtn.onClick.Add(new EventDelegate(OpenHornSendView));

			//subview 添加
			AddSubView(bottomInputView);
			AddSubView(chatTopView);
			// The horn panels start inactive, and Update and LateUpdate skip inactive sub-views.
			AddSubView(hornSubView, false);
			AddSubView(hornSendSubView, false);

			hornSendSubView.showTips += ShowTip;

			// Syncs the current count once, then follows updates; Destroy removes this
			// subscription.
			SetHornCount(Userself.Instance.HornCount);
			Userself.Instance.onHornCountUpdate += SetHornCount;

			EventDelegate.Add(this.btn_View.onClick, OnViewBtn);
			btn_View.gameObject.SetActive(false);

			cnt = 1;
		}

		public void OpenHornSendView(){
			// A null check delegate lets the panel open; a false result blocks it.
			if(CSSingleton<CSChatController>.Instance.checkHornCount != null){
				if(!CSSingleton<CSChatController>.Instance.checkHornCount()){
					return;
				}
			}
			hornSendSubView.SetActive(true);
		}


		private void SetHornCount(int count){
			// Example: -3 shows "0", 9 shows "9", 12 shows "9+".
			count = count < 0 ? 0 : count;
			hornCount.text = count > 9 ? "9+" : count.ToString();
		}
		public void ShowTip(string text)
		{
			tipBox.ShowTip(text);
		}

		private void OnScreenChange()
		{
			Hide();
		}

		public void Hide()
		{
			// Returning early stops CancelHandle and the event from firing twice.
			if (state == ChatSystemState.Hide)
				return;
			this.tipBox.ForceBreak();
			go_View.transform.localPosition = new Vector3(x, 0, 0);
			sp_ViewBtn.spriteName = "iframe__arrow--hide";
			go_View.SetActive(false);
			CancelHandle();
			state = ChatSystemState.Hide;
			// Re-enables the button that OnViewBtn disabled for the slide.
			this.btn_View.enabled = true;
			isMove = false;
			CSEventDispatcher.TriggerEvent("ChatSystemButtonClickEvent", false);
			btn_View.gameObject.SetActive(false);
		}

		public void Show()
		{
			if (state == ChatSystemState.Show)
				return;
			go_View.transform.localPosition = new Vector3(x + width, 0, 0);
			sp_ViewBtn.spriteName = "iframe__arrow--show";
			go_View.SetActive(true);
			DoHandle();
			state = ChatSystemState.Show;
			this.btn_View.enabled = true;
			isMove = false;
			CSEventDispatcher.TriggerEvent("ChatSystemButtonClickEvent", true);
			btn_View.gameObject.SetActive(true);
		}

		#region 事件处理
		private void OnViewBtn()
		{
			// When hidden, ChatRoot is activated so the slide-in is visible and the unread red
			// point is cleared.
			if (state == ChatSystemState.Hide){
				go_View.SetActive(true);
				go_NewsRedPoint.SetActive(false);
			}
			// Update now moves the panel, and the button stays disabled until Show or Hide ends
			// the slide.
			isMove = true;
			this.btn_View.enabled = false;
		}

		private void ShowNewsTip()
		{
			if (state == ChatSystemState.Hide)
				go_NewsRedPoint.SetActive(true);
		}
		#endregion

		#region 模块化出来的函数  --- 目前注册的事件和处理都是这里
		private void HandleAfterOpenView()
		{
		}
		
		private void HandleBeforeCloseView()
		{
		}

		private void RegisteredEvent()
		{
			CSEventDispatcher.AddEventListener("MainViewNewsRedPoint", ShowNewsTip);
			CSEventDispatcher.AddEventListener<string>("MainViewShowTip", ShowTip);
		}

		private void CancelEvent()
		{
			// Only the tip listener is removed, so MainViewNewsRedPoint can still light the red
			// point while hidden; Destroy removes it.
			CSEventDispatcher.RemoveEventListener<string>("MainViewShowTip", ShowTip);
		}
		#endregion

		public void Update()
		{
			if(cnt-- >= 0){
				if(cnt < 0){
					Hide();
				}
			}
			if (isMove)
			{
				// This local shadows the field; this.x is the hidden x.
				float x = go_View.transform.localPosition.x;
				if (state == ChatSystemState.Show)
				{
					// Example: from x + 540, each call subtracts 20; on the 27th call the value
					// reaches x and Hide snaps the panel.
					x -= MOVESTEP;
					if (x <= this.x)
						Hide();
					else
						go_View.transform.localPosition = new Vector3(x, 0, 0);
				}
				else if (state == ChatSystemState.Hide)
				{
					x += MOVESTEP;
					if (x >= this.x + width)
						Show();
					else
						go_View.transform.localPosition = new Vector3(x, 0, 0);
				}
			}

			// Sub-views, tip box and horn text refresh only while shown.
			if (state == ChatSystemState.Show)
			{
				for (int i = 0; i < subViewList.Count; i++)
				{
					if (subViewList[i].GetActive() == true)
						subViewList[i].Update();
				}

				tipBox.Update();

				//刷新小喇叭文本
				if(hornSubView.message != CSSingleton<CSMessageController>.Instance.CurHornMsg){
					hornSubView.SetMessage(CSSingleton<CSMessageController>.Instance.CurHornMsg);
				}
			}
		}

		public void LateUpdate()
		{
			// Unlike Update, this runs whether the panel is shown or hidden.
			for (int i = 0; i < subViewList.Count; i++)
			{
				if (subViewList[i].GetActive() == true)
					subViewList[i].LateUpdate();
			}
		}

		private void DoHandle()
		{
			HandleAfterOpenView();
			RegisteredEvent();

			// Forwards to every sub-view, whether or not it is active.
			for (int i = 0; i < subViewList.Count; i++)
				subViewList[i].DoHandle();
		}

		private void CancelHandle()
		{
			HandleBeforeCloseView();
			CancelEvent();
			
			for (int i = 0; i < subViewList.Count; i++)
				subViewList[i].CancelHandle();
		}

		public void Destroy()
		{
			// Hide runs CancelHandle if the panel was shown, before teardown.
			Hide();

			CSEventDispatcher.RemoveEventListener("MainViewNewsRedPoint", ShowNewsTip);
			
			for (int i = 0; i < subViewList.Count; i++)
			{
				subViewList[i].SetActive(false);
				subViewList[i].OnDestroy();
			}

			Userself.Instance.onHornCountUpdate -= SetHornCount;

			Object.Destroy(gameObject);
		}

		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
			// Whatever isActive is, the panel also collapses to hidden.
			Hide();
		}
		#endregion

		#region subview 接口
		/// <summary>
		/// 添加
		/// </summary>
		/// <param name="view"></param>
		private void AddSubView(CSBaseSubView view, bool isActive = true)
		{
			subViewList.Add(view);
			view.SetActive(isActive);
		}

		/// <summary>
		/// 移除
		/// </summary>
		/// <param name="view"></param>
		private void RemoveSubView(CSBaseSubView view)
		{
			subViewList.Remove(view);
		}
		#endregion

		#region other
		public void ShowView(){
			// Both routes go through OnViewBtn, whose slide direction follows state; the isMove
			// check ignores requests during a slide.
			if(state == ChatSystemState.Hide && isMove == false){
				this.OnViewBtn();
			}
		}

		public void HideView(){
			if(state == ChatSystemState.Show && isMove == false){
				this.OnViewBtn();
			}
		}
		#endregion
	}
}
