/*
 * Incoming voice bubble. It combines the other-player header (name, area, gender) with the voice
 * playback used by the outgoing voice item. The red point marks a voice not yet heard and is
 * cleared by PlayVoice, which also reports the message as listened to ChatModel. The ImgAuto
 * button sends a request to flip the sender's auto-play setting, and the icon follows
 * ChatPm_AutoPlayVoice events. AutoPlay lets other code start playback without a click. SetMessage
 * adds two event listeners that Reset removes.
 */
using UnityEngine;
using DORVOZA.Common;
/// <summary>
/// 对方语音聊天消息框
/// </summary>
public class ChatOtherVoiceMsgItem : ChatMessageParent
{
    const float m_nonTransWidth = 100;
    const float m_nonTransHeight = 33;

    const float m_transWidth = 46;
    const float m_transHeight = 100;

    const float m_minDialogueWidth = 100;

    private UILabel m_playerName;
    private UILabel m_address;
    private UISprite m_sex;

    private UISprite m_dialogue;
    private UISprite m_spAuto;
    private UILabel m_voiceLength;
    private UISpriteAnimation m_voiceAni;

    public ChatOtherVoiceMsgItem(GameObject go)
        : base(go)
    {
        this.type = UIMessageBoxType.OtherVoice;

        m_playerName = transform.Find("Name").GetComponent<UILabel>();
        m_sex = transform.Find("Sex").GetComponent<UISprite>();
        m_address = transform.Find("AreaBg/Area").GetComponent<UILabel>();
        m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
        m_voiceLength = transform.Find("WordBg/Label").GetComponent<UILabel>();
        m_spAuto = transform.FindChild("ImgAuto").GetComponent<UISprite>();
        m_voiceAni = transform.Find("WordBg/VoiceIcon").GetComponent<UISpriteAnimation>();
        // The ImgAuto button runs ClickAuto.
        transform.FindChild("ImgAuto").GetComponent<Button>().onClick = ClickAuto;

        EventDelegate.Add(m_dialogue.GetComponent<UIButton>().onClick, OnDialogueBtnClick);
    }

    public override ChatMessageParent Clone()
    {
        GameObject go = GameObject.Instantiate(this.gameObject) as GameObject;
        go.transform.SetParent(transform.parent, false);

        return new ChatOtherVoiceMsgItem(go);
    }

    /// <summary>
    /// 是否开始自动播放
    /// </summary>
    /// <param name="go"></param>
    private void ClickAuto(GameObject go)
    {
        // Sends the opposite of the person's stored isAutoPlayVoice flag, 0 to turn it off and 1
        // to turn it on. The icon changes only when UpdateAutoPlay is called, not here.
        if (Singleton<ChatModel>.Instance.GetPersonData(this.curData.pid).isAutoPlayVoice) Singleton<ChatControl>.Instance.Send3605_SetAutoPlayVoice(this.curData.pid, 0);
        else Singleton<ChatControl>.Instance.Send3605_SetAutoPlayVoice(this.curData.pid, 1);
    }

	/// <summary>
	/// 点击对话框播放语音
	/// </summary>
	private void OnDialogueBtnClick()
	{
		// Unlike AutoPlay, a click is ignored while ChatModel is playing or talking.
		if (Singleton<ChatModel>.Instance.isChatPlaying || Singleton<ChatModel>.Instance.isChatTalking) return;

        PlayVoice();
	}

	/// <summary>
	/// This field and the static below play the same roles as in ChatMyVoiceMsgItem. This static is
	/// separate from that class's, so an item of one class cannot stop a voice started by the
	/// other.
	/// </summary>
	private uint playTimer = uint.MaxValue;

	private static ChatOtherVoiceMsgItem s_playingItem;

	public override void SetMessage(ChatMessageData data)
    {
        base.SetMessage(data);

		// Cancels a stop timer left over from the message this reused row showed before.
		TimerHeap.DelTimer(playTimer);
        m_text.text = this.curData.content;
        m_playerName.text = this.curData.name;
        m_address.text = this.curData.address;
        if (this.curData.gender == 1)
        {
            m_sex.spriteName = "gender__man";
        }
        else 
        {
            m_sex.spriteName = "gender__woman";
        }

        //设置父节点大小
        if (string.IsNullOrEmpty(m_text.text))
        {
            dialogueGapHeight = m_nonTransHeight;
            dialogueGapWidth = m_minDialogueWidth;
        }
        else
        {
            dialogueGapHeight = m_transHeight;
            dialogueGapWidth = m_transWidth;
        }
        
		// The red point is shown while isListen is false. This ReSize leaves it as set here,
		// unlike the text items.
		ShowRedPoint(!this.curData.isListen);
        // Sets the auto-play icon from the model's current flag for this sender.
        UpdateAutoPlay(this.curData.pid, Singleton<ChatModel>.Instance.GetPersonData(this.curData.pid).isAutoPlayVoice);
        ReSize();

        // Reset removes both of these listeners.
        EventDispatcher.AddEventListener<ulong, bool>(GameEvent.ChatPm_AutoPlayVoice, UpdateAutoPlay);
        EventDispatcher.AddEventListener(GameEvent.ChatPm_PlayVoiceEnd, PlayVoiceEnd);
    }
    /// <summary>
    /// 更新自动播放图标
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="isAuto"></param>
    public void UpdateAutoPlay(ulong pid, bool isAuto)
    {
        // The event fires for any person, so each row ignores pids other than its sender's.
        if (pid != this.curData.pid) return;

        if (isAuto) m_spAuto.spriteName = "panel-zidongbofang2";
        else m_spAuto.spriteName = "panel-zidongbofang";
    }

    public override void AutoPlay()
    {
        base.AutoPlay();
        // Plays straight away, skipping the isChatPlaying and isChatTalking check that a click
        // makes.
        PlayVoice();
    }

    protected override void ReSize()
    {
        m_dialogue.width = (int)(m_text.width + this.dialogueGapWidth);
        if (m_dialogue.width < m_minDialogueWidth) m_dialogue.width = (int)m_minDialogueWidth;
        m_dialogue.height = (int)(m_text.height + this.dialogueGapHeight);
    }

    /// <summary>
    /// 重置
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        StopSpriteAnimation();
        EventDispatcher.RemoveEventListener<ulong, bool>(GameEvent.ChatPm_AutoPlayVoice, UpdateAutoPlay);
        EventDispatcher.RemoveEventListener(GameEvent.ChatPm_PlayVoiceEnd, PlayVoiceEnd);
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    private void PlayVoice()
    {
        PlaySpriteAnimation();
        Singleton<ChatModel>.Instance.PlayVoice(this.curData.jsonData["ext"].ToString());
        s_playingItem = this;
        // The message is marked as listened in both ChatModel and curData, so the red point stays
        // off if SetMessage is run again with the same data.
        Singleton<ChatModel>.Instance.UpdateVoiceIsListen(this.curData.pid, this.curData.msgId);
        curData.isListen = true;
        ShowRedPoint(false);
    }

	/// <summary>
	/// 播放动图
	/// </summary>
	void PlaySpriteAnimation()
	{
		m_voiceAni.framesPerSecond = 4;
		TimerHeap.DelTimer(playTimer);
		playTimer = TimerHeap.AddTimer(5000, 0, StopSpriteAnimation);
	}

	/// <summary>
	/// 语音播放完成
	/// </summary>
	private void PlayVoiceEnd()
	{
		StopSpriteAnimation ();
	}

	/// <summary>
	///停止播放声音
	/// </summary>
	private void StopSpriteAnimation()
	{
		TimerHeap.DelTimer(playTimer);
		if (m_voiceAni != null)
		{
			m_voiceAni.Reset();
			m_voiceAni.framesPerSecond = 0;
		}
		// Only the item that started the voice stops ChatModel's playback.
		if (s_playingItem == this)
		{
			s_playingItem = null;
			Singleton<ChatModel>.Instance.StopPlayVoice();
		}
	}
}
