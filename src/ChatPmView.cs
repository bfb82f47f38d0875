/*
 * Drives a private-chat window. Init wires the widgets and builds one pool per message-box kind,
 * the talk-to list mirrors ChatModel's people, and UpdateMessageList and AddMessage turn message
 * data into pooled boxes parented under a UITable whose every reposition calls DragToBottom.
 * DragToBottom follows the newest message unless the user has scrolled back and the new-message
 * tip is up. Text, face and voice sends share a one-second cooldown held in canSend and
 * lastFrameTime and cleared in Update. Recording runs from press to release, stops itself at five
 * seconds or is cancelled by dragging, and Update also starts auto-play of the oldest unheard box
 * from another player.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class ChatPmView : BaseView<ChatPmView>
{
	private const float CD = 1f;

	private const float RECORD_TIME = 5f;

	private UITable contentTable;

	private UIWidget dragWidget;

	private UIScrollView msgScrollView;

	private Button btnNewMsg;

	private ChatFaceView faceView;

	private UIInput inputField;

	private UIButton voiceInpBtn;

	private UIButton keyboardBtn;

	private UIButton voiceBtn;

	private GameObject voiceIcon;

	private UISprite voiceLine;

	private GameObject itemClone;

	private Transform listRoot;

	private UIScrollView scrollViewPm;

	private ItemListView<ChatPersonData, ChatPmPersonItem> talkToList;

	private GameObject goEmpty;

	private GameObject goBtnsView;

	private Button btnDelete;

	private Button btnDefriend;

	/// <summary>
	/// Time.time when recording began; Update derives both the progress bar width and the
	/// five-second cutoff from it.
	/// </summary>
	private float startRecordTime;

	/// <summary>
	/// Time.time of the last send; Update sets canSend back to true one second after it.
	/// </summary>
	private float lastFrameTime;

	/// <summary>
	/// One pool per box type, filled in Init from the four hidden templates; CircleMessageBox looks
	/// boxes up by type, so every shown box's type needs an entry here.
	/// </summary>
	private Dictionary<UIMessageBoxType, ChatMessageItemFactory> messageFactory = new Dictionary<UIMessageBoxType, ChatMessageItemFactory>();

	/// <summary>
	/// Boxes currently shown, oldest first; Msg2MessageItem recycles the oldest one once more than
	/// 50 are held.
	/// </summary>
	private LinkedList<ChatMessageParent> messageBoxs = new LinkedList<ChatMessageParent>();

	/// <summary>
	/// Height of the content table's bounds, measured in DragToBottom and compared in AddMessage
	/// against the scroll position.
	/// </summary>
	private float yTable = 0f;

	/// <summary>
	/// True while the new-message tip is shown; it keeps DragToBottom from pulling the view down
	/// under the user.
	/// </summary>
	private bool newMsg = false;

	/// <summary>
	/// Sum of vertical drag since recording began; more than 50 cancels the recording.
	/// </summary>
	private float yDelta = 0f;

	private bool isTalking = false;

	/// <summary>
	/// Width the voice bar reaches at the five-second recording cap.
	/// </summary>
	private int maxLengthLine = 200;

	private bool canSend = true;

	/// <summary>
	/// Static and only ever incremented, so it keeps rising across people and views; it names each
	/// added box with eight digits, e.g. 42 becomes 00000042, so box names sort in arrival order.
	/// </summary>
	private static int index = 0;

	public override string prefabName
	{
		get
		{
			return "ChatPmView";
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
			return true;
		}
	}

	public override ViewType viewType
	{
		get
		{
			return ViewType.NormalView;
		}
	}

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.UI2;
		}
	}

	public override bool isClickEmptyClose
	{
		get
		{
			return true;
		}
	}

	public override bool isDestory
	{
		get
		{
			return false;
		}
	}

	protected override void Init()
	{
		this.contentTable = this.FindComponent<UITable>("ContentTable");
		this.dragWidget = this.FindComponent<UIWidget>("ScrollDrag");
		this.msgScrollView = this.FindComponent<UIScrollView>("Content");
		// Dragging the message list by hand dismisses the new-message tip.
		this.msgScrollView.onDragFinished = (UIScrollView.OnDragFinished)Delegate.Combine(this.msgScrollView.onDragFinished, new UIScrollView.OnDragFinished(this.OnMsgScrollViewDragFinished));
		this.btnNewMsg = this.FindComponent<Button>("BottomTip");
		this.btnNewMsg.onClick = new UIWidgetContainer.VoidDelegate(this.ClickNewMsgBtn);
		this.FindComponent<Button>("BtnClose").onClick = new UIWidgetContainer.VoidDelegate(this.ClickCloseBtn);
		// The four hidden scene boxes serve as templates; each pool clones its template only when
		// it has no returned box to reuse.
		ChatMyMessageItem factory = new ChatMyMessageItem(this.FindTransform("MyWordBox").gameObject);
		ChatMyVoiceMsgItem factory2 = new ChatMyVoiceMsgItem(this.FindTransform("MyVoiceBox").gameObject);
		ChatOtherMessageItem factory3 = new ChatOtherMessageItem(this.FindTransform("OtherWordBox").gameObject);
		ChatOtherVoiceMsgItem factory4 = new ChatOtherVoiceMsgItem(this.FindTransform("OtherVoiceBox").gameObject);
		factory.SetActive(false);
		factory2.SetActive(false);
		factory3.SetActive(false);
		factory4.SetActive(false);
		this.AddFactory(factory3);
		this.AddFactory(factory);
		this.AddFactory(factory4);
		this.AddFactory(factory2);
		UITable table = this.contentTable;
		// Every table reposition scrolls toward the newest message, so AddMessage, ClearMessage
		// and ClickNewMsgBtn all reach DragToBottom through Reposition.
		table.onReposition = (UITable.OnReposition)Delegate.Combine(table.onReposition, new UITable.OnReposition(delegate
		{
			this.DragToBottom();
		}));
		this.faceView = new ChatFaceView(this.FindTransform("FaceSelect").gameObject);
		this.inputField = this.FindComponent<UIInput>("ChatInput");
		this.voiceBtn = this.FindComponent<UIButton>("VoiceBtn");
		this.voiceBtn.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnVoiceBtnClick)));
		this.FindComponent<UIButton>("SendBtn").onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnSendBtnClick)));
		this.FindComponent<UIButton>("FaceBtn").onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnFaceBtnClick)));
		this.voiceInpBtn = this.FindComponent<UIButton>("VoiceInputBtn");
		this.keyboardBtn = this.FindComponent<UIButton>("KeyboardBtn");
		this.keyboardBtn.onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnKeyboardBtnClick)));
		// Press starts recording and release stops it; the added listener reports drags so that
		// dragging can cancel a recording in progress.
		UIEventTrigger uIEventTrigger = this.voiceInpBtn.gameObject.AddComponent<UIEventTrigger>();
		uIEventTrigger.onPress.Add(new EventDelegate(new EventDelegate.Callback(this.OnVoiceInpBtnPress)));
		uIEventTrigger.onRelease.Add(new EventDelegate(new EventDelegate.Callback(this.OnVoiceBtnRelease)));
		UIEventListener uIEventListener = this.voiceInpBtn.gameObject.AddComponent<UIEventListener>();
		uIEventListener.onDrag = (UIEventListener.VectorDelegate)Delegate.Combine(uIEventListener.onDrag, new UIEventListener.VectorDelegate(this.OnVoiceInpBtnDrag));
		this.voiceIcon = this.FindTransform("GoVoiceIcon").gameObject;
		this.voiceLine = this.FindComponent<UISprite>("VoiceLine");
		this.scrollViewPm = this.FindComponent<UIScrollView>("TalkToList");
		this.listRoot = this.FindTransform("TTListRoot");
		this.itemClone = this.FindTransform("TalkToItem").gameObject;
		this.itemClone.SetActive(false);
		this.talkToList = new ItemListView<ChatPersonData, ChatPmPersonItem>(this.itemClone, this.scrollViewPm, 0f, -83f, this.listRoot, 0);
		this.goEmpty = this.FindTransform("GoTtListEmpty").gameObject;
		this.FindComponent<UILabel>("LblTalkEmpty").text = TLanguage.GetContent(241230, new object[0]);
		this.goBtnsView = this.FindTransform("GoBtnsView").gameObject;
		this.btnDefriend = this.FindComponent<Button>("BtnDefriend");
		this.btnDefriend.label.text = TLanguage.GetContent(240540, new object[0]);
		this.btnDefriend.onClick = new UIWidgetContainer.VoidDelegate(this.ClickDefriend);
		this.btnDelete = this.FindComponent<Button>("BtnDelete");
		this.btnDelete.label.text = TLanguage.GetContent(240557, new object[0]);
		this.btnDelete.onClick = new UIWidgetContainer.VoidDelegate(this.ClickDelete);
		this.FindComponent<Button>("BtnsMask").onClick = new UIWidgetContainer.VoidDelegate(this.ClickBtnsMark);
	}

	/// <summary>
	/// Empties the pools and the list of shown boxes after the base teardown.
	/// </summary>
	public override void Destory()
	{
		base.Destory();
		this.talkToList.ItemList.Clear();
		this.messageFactory.Clear();
		this.messageBoxs.Clear();
	}

	protected override void HanderAfterOpenView()
	{
		base.HanderAfterOpenView();
		this.UpdateTalkToList();
		// A curOpenPid of zero means no person was requested, so the first entry is selected
		// instead.
		if (Singleton<ChatModel>.Instance.curOpenPid == 0uL)
		{
			Singleton<ChatModel>.Instance.AutoSelectTheFirst();
		}
		else
		{
			Singleton<ChatModel>.Instance.TalkToPerson(Singleton<ChatModel>.Instance.curOpenPid);
		}
	}

	protected override void HanderBeforeCloseView()
	{
		base.HanderBeforeCloseView();
		// Closing hides the action menu and discards any unsent text.
		if (this.goBtnsView != null)
		{
			this.goBtnsView.SetActive(false);
		}
		if (this.inputField != null)
		{
			this.inputField.value = "";
		}
	}

	public override void Update()
	{
		base.Update();
		// Reopens sending one second after the last send; a send at 10.2 s allows the next one
		// from 11.2 s.
		if (!this.canSend && Time.time >= this.lastFrameTime + 1f)
		{
			this.canSend = true;
		}
		if (this.isTalking)
		{
			float num = Time.time - this.startRecordTime;
			// The bar grows linearly to maxLengthLine over five seconds: after 2.5 s it is 200 / 5
			// * 2.5 = 100.
			this.voiceLine.width = Mathf.RoundToInt((float)this.maxLengthLine / 5f * num);
			// At five seconds the recording is stopped and sent just as if the button had been
			// released.
			if (Time.time - this.startRecordTime >= 5f)
			{
				this.OnVoiceBtnRelease();
			}
		}
		this.VoiceAutoPlay();
	}

	private void ClickCloseBtn(GameObject go)
	{
		this.CloseView(0f);
	}

	private void ClickNewMsgBtn(GameObject go)
	{
		// Clearing newMsg before repositioning lets DragToBottom scroll down again.
		this.newMsg = false;
		this.btnNewMsg.SetActive(false);
		this.RepositionMessage();
	}

	/// <summary>
	/// Empty input is ignored silently; text that fails a filter or CheckCanSend stays in the
	/// field, and only accepted text is queued and cleared.
	/// </summary>
	private void OnSendBtnClick()
	{
		if (string.IsNullOrEmpty(this.inputField.value))
		{
			return;
		}
		// Text with an illegal character is not sent.
		if (TFilter.IsIllegalText(this.inputField.value))
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240533, new object[0]), 2f);
			return;
		}
		if (TFilter.IsContainFilterWord(this.inputField.value))
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240534, new object[0]), 2f);
			return;
		}
		if (!this.CheckCanSend())
		{
			return;
		}
		Singleton<ChatModel>.Instance.AddTextMessage(this.inputField.value);
		this.SendCD();
		this.inputField.value = "";
	}

	private void OnFaceBtnClick()
	{
		this.faceView.Show(new Action<int>(this.AddFace));
	}

	private void AddFace(int i)
	{
		if (!this.CheckCanSend())
		{
			return;
		}
		// A face is sent as its name in brackets, the form ChatText matches with its regex and
		// draws as a sprite when the name is in its atlas.
		Singleton<ChatModel>.Instance.AddTextMessage(string.Format("[{0}]", Singleton<ChatModel>.Instance.GetFace(i)));
		this.SendCD();
	}

	private void OnKeyboardBtnClick()
	{
		// Switches to typing; OnVoiceBtnClick is the exact mirror that switches to hold-to-talk.
		this.inputField.gameObject.SetActive(true);
		this.voiceInpBtn.gameObject.SetActive(false);
		this.voiceBtn.gameObject.SetActive(true);
		this.keyboardBtn.gameObject.SetActive(false);
	}

	private void OnVoiceBtnClick()
	{
		this.inputField.gameObject.SetActive(false);
		this.voiceInpBtn.gameObject.SetActive(true);
		this.voiceBtn.gameObject.SetActive(false);
		this.keyboardBtn.gameObject.SetActive(true);
	}

	private void OnVoiceInpBtnPress()
	{
		// No recording starts while ChatModel reports isChatPlaying.
		if (Singleton<ChatModel>.Instance.isChatPlaying)
		{
			return;
		}
		if (!this.CheckCanSend())
		{
			return;
		}
		this.isTalking = true;
		// The bar starts at width 2 and Update stretches it from here.
		this.voiceLine.width = 2;
		this.yDelta = 0f;
		this.voiceIcon.SetActive(true);
		this.startRecordTime = Time.time;
		Singleton<ChatModel>.Instance.StarTalk();
	}

	private void OnVoiceInpBtnDrag(GameObject go, Vector2 delta)
	{
		if (!this.isTalking)
		{
			return;
		}
		this.yDelta += delta.y;
		// Dragging more than 50 units in total cancels without sending and without starting the
		// cooldown.
		if (this.yDelta > 50f)
		{
			this.isTalking = false;
			this.voiceIcon.SetActive(false);
			Singleton<ChatModel>.Instance.CancleTalk();
		}
	}

	private void OnVoiceBtnRelease()
	{
		// After a cancel or the five-second auto-stop, the later real release finds isTalking
		// false and does nothing, so a recording is never stopped twice.
		if (!this.isTalking)
		{
			return;
		}
		this.isTalking = false;
		this.voiceIcon.SetActive(false);
		Singleton<ChatModel>.Instance.StopTalk();
		// A voice send starts the same one-second cooldown as text.
		this.SendCD();
	}

	private void ClickDefriend(GameObject go)
	{
		// The defriend request for ChatModel's curHandlePid is sent only after the user confirms.
		Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240546, new object[0]), ConfirmBtnType.Sure, delegate
		{
			this.ShowBtnsView(false, Vector3.zero);
			Singleton<FriendControl>.Instance.Send1619_AddDefriend(Singleton<ChatModel>.Instance.curHandlePid);
		}, ConfirmBtnType.Cancel, null, true, "");
	}

	private void ClickDelete(GameObject go)
	{
		this.ShowBtnsView(false, Vector3.zero);
		Singleton<ChatControl>.Instance.Send3604_DeletePerson(Singleton<ChatModel>.Instance.curHandlePid);
	}

	private void ClickBtnsMark(GameObject go)
	{
		this.ShowBtnsView(false, Vector3.zero);
	}

	/// <summary>
	/// On a person change the old boxes are recycled first, the new ones are added without raising
	/// the new-message tip, and ChangeAutoPlay runs afterwards; otherwise messages are appended to
	/// what is shown.
	/// </summary>
	public void UpdateMessageList(List<ChatMessageData> msgList, bool isChangePerson = false)
	{
		if (isChangePerson)
		{
			this.ClearMessage();
		}
		for (int i = 0; i < msgList.Count; i++)
		{
			this.AddMessage(msgList[i], isChangePerson);
		}
		if (isChangePerson)
		{
			Singleton<ChatModel>.Instance.ChangeAutoPlay();
		}
	}

	public void ClearMessage()
	{
		LinkedListNode<ChatMessageParent> first = this.messageBoxs.First;
		// Walks the nodes by count, returning each box to its pool, then empties the list.
		for (int i = 0; i < this.messageBoxs.Count; i++)
		{
			this.CircleMessageBox(first.Value);
			first = first.Next;
		}
		this.messageBoxs.Clear();
		this.RepositionMessage();
	}

	public void AddMessage(ChatMessageData msg, bool isChangePerson = false)
	{
		// Each call consumes one value of the shared index, so later boxes always get higher
		// names.
		this.AddMessage(msg, ChatPmView.index, isChangePerson);
		ChatPmView.index++;
	}

	private void AddMessage(ChatMessageData msg, int index, bool isChangePerson = false)
	{
		ChatMessageParent msgBox = this.Msg2MessageItem(msg);
		// yTable is the height measured at the previous reposition. DragToBottom parks the view at
		// yTable - 190, so a gap above 220 means the user scrolled back: with 600 units of content
		// and the view at 410 the gap is 190 and the view keeps following, but at 300 the gap is
		// 300 and the tip appears. A person change always suppresses the tip.
		if (this.yTable - this.msgScrollView.transform.localPosition.y > 220f && !isChangePerson)
		{
			this.btnNewMsg.SetActive(true);
			this.newMsg = true;
		}
		else
		{
			this.btnNewMsg.SetActive(false);
			this.newMsg = false;
		}
		this.AddToTable(msgBox, index);
		this.RepositionMessage();
	}

	private void AddFactory(ChatMessageParent templateMsg)
	{
		// Keyed by the template's type, so a second template of the same type would replace the
		// first pool.
		this.messageFactory[templateMsg.type] = new ChatMessageItemFactory(templateMsg);
	}

	/// <summary>
	/// Hides the box and returns it to the pool for its type, where DeleteObject resets it.
	/// </summary>
	private void CircleMessageBox(ChatMessageParent box)
	{
		box.SetActive(false);
		this.messageFactory[box.type].DeleteObject(box);
	}

	private ChatMessageParent Msg2MessageItem(ChatMessageData msg)
	{
		ChatMessageParent chatMessageParent = null;
		// With more than 50 boxes the oldest is recycled before the new one is added, so the list
		// never holds more than 51.
		if (this.messageBoxs.Count > 50)
		{
			chatMessageParent = this.messageBoxs.First.Value;
			this.CircleMessageBox(chatMessageParent);
			this.messageBoxs.RemoveFirst();
		}
		// Message types other than Text and Voice fall back to the MyText box.
		UIMessageBoxType key = UIMessageBoxType.MyText;
		if (msg.messageType == ChatMessageType.Text)
		{
			if (msg.pid == World.pid)
			{
				key = UIMessageBoxType.MyText;
			}
			else
			{
				key = UIMessageBoxType.OtherText;
			}
		}
		else if (msg.messageType == ChatMessageType.Voice)
		{
			if (msg.pid == World.pid)
			{
				key = UIMessageBoxType.MyVoice;
			}
			else
			{
				key = UIMessageBoxType.OtherVoice;
			}
		}
		// The box is appended before SetMessage fills it, so messageBoxs keeps call order.
		chatMessageParent = this.messageFactory[key].CreateObject();
		chatMessageParent.SetActive(true);
		this.messageBoxs.AddLast(chatMessageParent);
		chatMessageParent.SetMessage(msg);
		return chatMessageParent;
	}

	private void AddToTable(ChatMessageParent msgBox, int index)
	{
		GameObject gameObject = msgBox.gameObject;
		// Keeps the box's local layout and puts it under the table so the table's Reposition lays
		// it out.
		gameObject.transform.SetParent(this.contentTable.transform, false);
		gameObject.name = index.ToString("D8");
	}

	private void RepositionMessage()
	{
		this.contentTable.Reposition();
	}

	private void DragToBottom()
	{
		if (this.messageBoxs.Count > 0)
		{
			// Shifts the table by the negated local x of the oldest box, which lines that box up
			// at x zero relative to the table's parent.
			LinkedListNode<ChatMessageParent> first = this.messageBoxs.First;
			this.contentTable.transform.localPosition = new Vector3(-first.Value.transform.localPosition.x, this.contentTable.transform.localPosition.y, 0f);
		}
		float y = this.msgScrollView.panel.GetViewSize().y;
		this.yTable = NGUIMath.CalculateRelativeWidgetBounds(this.contentTable.transform).size.y;
		// Content taller than the viewport springs to yTable - 190, e.g. 600 units of content
		// springs to 410; while newMsg is set the view is left where the user put it, and shorter
		// content just resets.
		if (this.yTable > y)
		{
			if (this.newMsg)
			{
				return;
			}
			Vector3 localPosition = this.msgScrollView.transform.localPosition;
			SpringPanel.Begin(this.msgScrollView.gameObject, new Vector3(localPosition.x, this.yTable - 190f, localPosition.z), 12f);
		}
		else
		{
			this.msgScrollView.ResetPosition();
		}
	}

	private void OnMsgScrollViewDragFinished()
	{
		// A manual drag counts as having seen the new messages.
		if (this.newMsg)
		{
			this.newMsg = false;
			this.btnNewMsg.SetActive(false);
		}
	}

	public void VoiceAutoPlay()
	{
		// Auto-play waits while recording, while it is switched off and while something is already
		// playing; it then starts at most one box per frame, the oldest whose data is not yet
		// listened and is not from the local player.
		if (this.isTalking || !Singleton<ChatModel>.Instance.isAutoPlayVoice || Singleton<ChatModel>.Instance.isChatPlaying)
		{
			return;
		}
		LinkedListNode<ChatMessageParent> linkedListNode = this.messageBoxs.First;
		for (int i = 0; i < this.messageBoxs.Count; i++)
		{
			if (!linkedListNode.Value.curData.isListen && linkedListNode.Value.curData.pid != World.pid)
			{
				linkedListNode.Value.AutoPlay();
				return;
			}
			linkedListNode = linkedListNode.Next;
		}
	}

	public void UpdateTalkToList()
	{
		// Returns early when the view has no GameObject to update.
		if (this.gameObject == null)
		{
			return;
		}
		List<ChatPersonData> talkToList = Singleton<ChatModel>.Instance.talkToList;
		// The pids are passed both to UpdateHead and to the VIP-name request for every listed
		// person.
		List<ulong> list = new List<ulong>();
		for (int i = 0; i < talkToList.Count; i++)
		{
			list.Add(talkToList[i].pid);
		}
		this.talkToList.UpdateList(talkToList, true, true);
		this.talkToList.UpdateHead(list);
		Singleton<PersonCenterModule>.Instance.ReqVIPNameByPids(list, false);
		this.goEmpty.SetActive(talkToList.Count == 0);
	}

	public void UpdateTalkTo()
	{
		for (int i = 0; i < this.talkToList.ItemList.Count; i++)
		{
			this.talkToList.ItemList[i].UpdateSelect();
		}
		this.UpdateMessageList(new List<ChatMessageData>(), false);
	}

	public void UpdateNewMsgNotice(ulong pid, bool haveNew)
	{
		for (int i = 0; i < this.talkToList.ItemList.Count; i++)
		{
			// Only the first entry with a matching pid is updated.
			if (this.talkToList.ItemList[i].curData.pid == pid)
			{
				this.talkToList.ItemList[i].UpdateHaveNew(haveNew);
				return;
			}
		}
	}

	public void ShowBtnsView(bool isShow, Vector3 pos)
	{
		// Puts the menu at the given world position, then moves it 200 units right in local space;
		// the hiding calls pass Vector3.zero, so the position only matters when showing.
		this.goBtnsView.transform.position = pos;
		Vector3 localPosition = this.goBtnsView.transform.localPosition;
		this.goBtnsView.transform.localPosition = new Vector3(localPosition.x + 200f, localPosition.y, 0f);
		this.goBtnsView.SetActive(isShow);
	}

	private void SendCD()
	{
		this.canSend = false;
		this.lastFrameTime = Time.time;
	}

	private bool CheckCanSend()
	{
		// A curTalkPid of zero means there is no chat partner, so sending is refused with a
		// notice.
		if (Singleton<ChatModel>.Instance.curTalkPid == 0uL)
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241231, 2f);
			return false;
		}
		if (!this.canSend)
		{
			// Seconds left, rounded up: a last send at 10.0 checked at 10.3 gives ceil(0.7) = 1.
			int content = Mathf.CeilToInt(1f + this.lastFrameTime - Time.time);
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241232, new object[]
			{
				content
			}), 2f);
		}
		return this.canSend;
	}
}
