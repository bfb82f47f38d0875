/*
 * Builds the bottom chat bar of the watch screen from one transform: a text input with a send
 * button, a preset-message panel, a chat history list, a like button and a gift panel. Init must
 * run first, because every other method uses the fields it fills, and Update and OnDestory only
 * pass on to the gift panel that Init creates. The three popups (history, preset messages, gift
 * panel) are kept apart: opening one through its button hides the other two, and SetActive hides
 * all three. Like state comes in through UpdateLikeStatus and is kept in curIsLike for the click
 * and theme handlers.
 */
using UnityEngine;
using System;
using Com.Data;
using DORVOZA.Common;

/// <summary>
/// 描述：弹幕发送 层
/// </summary>
public class BarrageSender
{
    UIInput input;
    Button btnSend;
    Button btnMsg;
    Button btnDefault;
    GameObject go;
    GameObject defaultMsg;
    /// <summary>
    /// 弹幕历史
    /// </summary>
    BarrageChatHisList chatHistory;
    Button btnLike;
    TweenScale twsLikePlay;  //点赞图片动画
    /// <summary>
    /// Last like state passed to UpdateLikeStatus; only the value 1 counts as liked, and any other
    /// value is handled as not liked.
    /// </summary>
    uint curIsLike = 0;
    WatchGiftView watchGiftView;
    Button btnGift;

	public void Init(Transform trans)
	{
        go = trans.gameObject;
		input = trans.FindChild("ChatInput").GetComponent<UIInput>();
        // Input length is capped by a config value, and the placeholder text comes from language
        // key 240425, which ClickSend also compares against.
        input.characterLimit = World.cfg.barrageLimitWords;
        input.defaultText = TLanguage.GetContent(240425);

		btnSend = trans.FindChild("BtnSendMsg").GetComponent<Button>();
        btnSend.onClick += ClickSend;
		btnMsg = trans.FindChild("BtnMsg").GetComponent<Button>();
        btnDefault = trans.FindChild("BtnMsgDefault").GetComponent<Button>();
        defaultMsg = trans.FindChild("DefaultMsg").gameObject;
        InitDefaultMsg();
        
		//弹幕列表
		chatHistory = new BarrageChatHisList();
		chatHistory.Init (trans.FindChild ("ChatHistory").gameObject);
        // The lambda reads watchGiftView when it is clicked, which is after Init has created it
        // further down, so the order inside Init is safe for this handler.
        btnMsg.onClick += (GameObject go) =>
		{
            chatHistory.SetActive(!chatHistory.IsActive);
            if (chatHistory.IsActive)
            {
                defaultMsg.SetActive(false);
                watchGiftView.SetActive(false);
            }
        };
        // History starts hidden, so the first click on btnMsg shows it.
        chatHistory.SetActive(false);

        //点赞
        btnLike = trans.FindChild("GoWatchLike/BtnWatchLike").GetComponent<Button>();
        btnLike.onClick += ClickbtnLike;
        twsLikePlay = trans.FindChild("GoWatchLike/ImgWatchLikeIconPlay").GetComponent<TweenScale>();

        //观看送体
        watchGiftView = new WatchGiftView(trans.FindChild("GoGift").gameObject);
        btnGift = trans.FindChild("BtnGift").GetComponent<Button>();
        // Same exclusivity as the history button: when the gift panel ends up visible, the preset
        // panel and the history are hidden.
        btnGift.onClick = (GameObject go) =>
        {
            watchGiftView.ChangeShowState();
            if (watchGiftView.IsActive)
            {
                defaultMsg.SetActive(false);
                chatHistory.SetActive(false);
            }
        };
	}

    public void Update()
    {
        watchGiftView.Update();
    }

    public void OnDestory()
    {
        watchGiftView.OnDestory();

        // Also tears down the shared BarrageItemPool singleton, not only objects owned here.
        Singleton<BarrageItemPool>.Instance.Destory();
    }

    /// <summary>
    /// 初始化默认消息
    /// </summary>
    private void InitDefaultMsg()
    {
        defaultMsg.SetActive(false);
        
        btnDefault.onClick += (GameObject go) =>
            {
                // In judge mode the preset panel cannot be opened; ClickSend blocks free text with
                // the same check.
                if (World.IsJudge) return;

                defaultMsg.SetActive(!defaultMsg.activeSelf);
                if (defaultMsg.activeSelf)
                {
                    chatHistory.SetActive(false);
                    watchGiftView.SetActive(false);
                }
            };

        defaultMsg.transform.FindChild("BtnClose").GetComponent<Button>().onClick = (GameObject go) =>
            {
                defaultMsg.SetActive(false);
            };
        
        // The prefab must hold eight labels named lbDefaultMsg0 to lbDefaultMsg7, and label i
        // shows and sends preset index i.
        for (int i = 0; i < 8; i++)
        {
            UnityEngine.Transform trans = defaultMsg.transform.FindChild("lbDefaultMsg" + i);
            Button btn = trans.GetComponent<Button>(); //btnMsg
            UILabel lb = trans.GetComponent<UILabel>();//lbMsg
            lb.text = WatchManager.GetDefaultBarrage(i);
            // A for-loop variable is one variable shared by every lambda, so without this copy
            // each button would send 8, the value i has when the loop ends.
            int j = i;
            btn.onClick += (GameObject go) =>
            {
                Singleton<WatchController>.Instance.Send1816_SendMsg(j);
                defaultMsg.SetActive(false);
            };
        }
    }

	private void ClickSend(GameObject go)
	{
        if (World.IsJudge) return;

		string msg = input.value;
        // Empty text, or text equal to the placeholder, is rejected with a notice that closes
        // after 2 seconds.
        if (string.IsNullOrEmpty(msg) || msg.Equals(TLanguage.GetContent(240425)))
		{
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240427), 2);
			return;
		}
		if (TFilter.IsContainFilterWord (msg)) 
		{
			Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240464), 2);
			return;
		}
        Singleton<WatchController>.Instance.Send1816_SendMsg(msg);
		// The input is cleared only after a send, so rejected text stays in the box for editing.
		input.value = "";

        
	}

    public void SetActive(bool active)
    {
        go.SetActive(active);
        // Showing or hiding both empty the chat history, and on show the like status for
        // WatchManager's current Pid is requested again.
        Clear();
        chatHistory.SetActive(false);
        defaultMsg.SetActive(false);
        watchGiftView.SetActive(false);
        if (active) Singleton<PersonCenterControl>.Instance.GetLikeStatus(Singleton<WatchManager>.Instance.Pid);
    }

	public bool isActive
	{
		// Uses activeInHierarchy, so this is false whenever a parent is inactive, even if go
		// itself is active.
		get { return  go.activeInHierarchy; }
	}


    public void AddMsg(string msg,byte gender,ulong pid,string name)
    {
        chatHistory.AddMsg(msg, gender,pid,name);
    }

	private void  Clear()
	{
		chatHistory.Clear ();
	}


    /// <summary>
    /// 点击点赞
    /// </summary>
    private void ClickbtnLike(GameObject go)
    {
        //已经点赞
        if (curIsLike == (uint)1)  Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240518), 2);
         else Singleton<PersonCenterControl>.Instance.AddLike(Singleton<WatchManager>.Instance.Pid);
    }

    /// <summary>
    /// The state is stored before the null check, so a status that arrives before Init still
    /// decides what a later like click does.
    /// </summary>
    public void UpdateLikeStatus(uint isLike,bool isPlay=false)
    {
        curIsLike = isLike;
        if (btnLike == null) return;
        if (isLike == (uint)1)
        {
            btnLike.background.spriteName = "button-zandianji";
            if (isPlay)
            {
                twsLikePlay.gameObject.SetActive(true);
                twsLikePlay.Replay(true);
                // The effect is shown, replayed, then hidden by a single timer (duration 1000,
                // loop count 0); the null check inside covers the case where the tween is gone
                // when it fires.
                int duration = 1000;
                int loopCount = 0;
                //延迟关闭
                TimerHeap.AddTimer((uint)duration, loopCount, () =>
                {
                    if(twsLikePlay!=null){
						twsLikePlay.gameObject.SetActive(false);
					}
                });


            }
        }
        else
        {
            // Only the unliked background depends on the UI theme, which is why UpdateLikeTheme
            // redraws just this case.
            btnLike.background.spriteName = TUITheme.GetSpriteName(TUIThemeConfig.Like_Bg_UnClick);

        }
    }

    /// <summary>
    /// 改变主题时改变点赞按钮的背景图
    /// </summary>
    public void UpdateLikeTheme()
    {
        //已经点赞
        if (curIsLike == (uint)1) return;

        btnLike.background.spriteName = TUITheme.GetSpriteName(TUIThemeConfig.Like_Bg_UnClick);
    }
}
