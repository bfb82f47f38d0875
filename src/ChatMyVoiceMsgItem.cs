/*
 * Outgoing voice bubble. Clicking the bubble plays the message's voice through ChatModel, runs the
 * icon animation and records the item in a static field. The animation stops on a timer, on the
 * ChatPm_PlayVoiceEnd event or on Reset, and any of these stops the shared voice only if this item
 * is the recorded one. SetMessage adds the end-event listener and Reset removes it again. The
 * bubble width is kept at least m_minDialogueWidth.
 */
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// 玩家的聊天框
/// </summary>
public class ChatMyVoiceMsgItem : ChatMessageParent
{
    const float m_nonTransWidth = 100;
    const float m_nonTransHeight = 33;

    const float m_transWidth = 46;
    const float m_transHeight = 100;

    const float m_minDialogueWidth = 100;

    private UISprite m_dialogue;
    private UILabel m_voiceLength;
    private UISpriteAnimation m_voiceAni;

    /// <summary>
    /// This holds the id of the timer that stops the icon animation. It starts at uint.MaxValue,
    /// before any timer has been added.
    /// </summary>
    private uint playTimer = uint.MaxValue;

    /// <summary>
    /// Every ChatMyVoiceMsgItem shares this one field. It names the item whose click started the
    /// current voice, and only that item calls StopPlayVoice.
    /// </summary>
    private static ChatMyVoiceMsgItem s_playingItem;

    public ChatMyVoiceMsgItem(GameObject go)
        : base(go)
    {
        this.type = UIMessageBoxType.MyVoice;
        m_text._pivot = UIWidget.Pivot.Right;
        m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
        m_voiceLength = transform.Find("WordBg/Label").GetComponent<UILabel>();
        m_voiceAni = transform.Find("WordBg/VoiceIcon").GetComponent<UISpriteAnimation>();

        m_redPoint.SetActive(false);

        EventDelegate.Add(m_dialogue.GetComponent<UIButton>().onClick, OnDialogueBtnClick);
    }

    public override ChatMessageParent Clone() 
    {
        GameObject go = GameObject.Instantiate(this.gameObject) as GameObject;
        go.transform.SetParent(transform.parent, false);

        return new ChatMyVoiceMsgItem(go);
    }

    /// <summary>
    /// 点击对话按钮
    /// </summary>
    private void OnDialogueBtnClick()
    {
        // Clicks are ignored while ChatModel has isChatPlaying or isChatTalking set.
        if (Singleton<ChatModel>.Instance.isChatPlaying || Singleton<ChatModel>.Instance.isChatTalking) return;

        PlaySpriteAnimation();
        // The "ext" entry of the message's JSON is what gets passed to PlayVoice.
        Singleton<ChatModel>.Instance.PlayVoice(this.curData.jsonData["ext"].ToString());
        s_playingItem = this;
    }

    public override void SetMessage(ChatMessageData data)
    {
        base.SetMessage(data);

        // Cancels any stop timer left over from the message this reused row showed before.
        TimerHeap.DelTimer(playTimer);
        m_text.text = this.curData.content;

        //设置父节点大小
        if (string.IsNullOrEmpty(m_text.text))
        {
            // With no text, the gaps are 33 high and m_minDialogueWidth wide.
            dialogueGapHeight = m_nonTransHeight;
            dialogueGapWidth = m_minDialogueWidth;
        }
        else 
        {
            // With text, a 120x30 label gives a 166x130 bubble.
            dialogueGapHeight = m_transHeight;
            dialogueGapWidth = m_transWidth;
        }

        ReSize();

        // Reset removes this listener again.
        EventDispatcher.AddEventListener(GameEvent.ChatPm_PlayVoiceEnd, PlayVoiceEnd);
    }

    protected override void ReSize()
    {
        m_dialogue.width = (int)(m_text.width + this.dialogueGapWidth);
        // For example, 40-wide text plus the 46 gap gives 86, which is raised to 100.
        if (m_dialogue.width < m_minDialogueWidth) m_dialogue.width = (int)m_minDialogueWidth;
        m_dialogue.height = (int)(m_text.height + this.dialogueGapHeight);
        m_redPoint.SetActive(false);
    }

    /// <summary>
    /// 重置
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        // Stops the animation, and the shared voice playback if this item started it, when the
        // item is recycled.
        StopSpriteAnimation();
        EventDispatcher.RemoveEventListener(GameEvent.ChatPm_PlayVoiceEnd, PlayVoiceEnd);
    }

    /// <summary>
    /// 播放动图
    /// </summary>
    private void PlaySpriteAnimation()
    {
        m_voiceAni.framesPerSecond = 4;
        TimerHeap.DelTimer(playTimer);
        // The timer stops the animation after its 5000 delay even if no ChatPm_PlayVoiceEnd
        // arrives.
        playTimer = TimerHeap.AddTimer(5000, 0, StopSpriteAnimation);
    }
    /// <summary>
    /// 语音播放完成
    /// </summary>
    private void PlayVoiceEnd()
    {
        // Every listening item gets the end event and stops its animation, but only s_playingItem
        // also stops the voice.
        StopSpriteAnimation();
    }

    /// <summary>
    /// 停止播放动图
    /// </summary>
    private void StopSpriteAnimation()
    {
        TimerHeap.DelTimer(playTimer);
        if (m_voiceAni != null)
        {
            m_voiceAni.Reset();
            m_voiceAni.framesPerSecond = 0;
        }
        // Also stops the shared ChatModel voice when this item started it.
        if (s_playingItem == this)
        {
            s_playingItem = null;
            Singleton<ChatModel>.Instance.StopPlayVoice();
        }
    }
}
