/*
 * Holds the voice-chat state shared by recording, the network send and SpeechPlayView's playback.
 * StartTalk sets isTalking, silences sound and starts phone recording. ReqPlayerTalk sends the
 * finished clip and asks the view to end the talk, which clears isTalking. Clips from other
 * players wait in dicTalkData by vcode until DownloadVoiceHandle moves them into talkQueue, which
 * SpeechPlayView drains. banList holds players whose clips are listed but not played; it is
 * emptied on leaving the scene or when the team room event reports no team.
 */
using System.Collections.Generic;
using System.IO;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.SDK;
using Com.Game.Data;
using DORVOZA.Common;

public class SpeechEvent
{
    public static string TalkEnd = "SpeechEvent.TalkEnd";
}

public class SpeechModel : BaseModel<SpeechModel>
{
    public List<ulong> banList;
    public SpeechModel()
    {
        banList = new List<ulong>();
        EventDispatcher.AddEventListener(GameEvent.Myself_Leave_Scene, ClearBanData);
        EventDispatcher.AddEventListener<bool>(GameEvent.Enter_Team_Room, TeamBanHandle);
    }
    public void ClearBanData() 
    {
        banList.Clear();        
    }
    private void TeamBanHandle(bool isInTeam)
    {
        if (!isInTeam)
            banList.Clear();
    }

    // 交谈状态：录音中状态，录音结束后的上传状态
    private bool _isTalking = false;
    public bool isTalking
    {
        set { _isTalking = value; }
        get { return _isTalking; }
    }

    // 播放声音状态
    private bool _isPlayingTalk = false;
    public bool isPlayingTalk
    {
        set { _isPlayingTalk = value; }
        get { return _isPlayingTalk; }
    }

    // 本人发送的语音类型
    public TalkType curTalkType = TalkType.Fight;

    public int freeTalkCount = 0;

    public Dictionary<string, PlayerVoiceData> dicTalkData = new Dictionary<string, PlayerVoiceData>();
    public Queue<PlayerVoiceData> talkQueue = new Queue<PlayerVoiceData>();

    // 开始交谈
    public void StartTalk(TalkType type)
    {
        // Refuses while a recording is active or a clip is playing, so recording and playback
        // never overlap and curTalkType keeps the type of the talk in progress.
        if (isTalking)
        {
            return;
        }

        if (isPlayingTalk)
        {
            return;
        }

        curTalkType = type;
        isTalking = true;

        // 静音
        SoundManager.IsSilent = true;

        // 显示说话View
        Singleton<SpeechPlayView>.Instance.OpenView(0f, delegate()
        {
            Singleton<SpeechPlayView>.Instance.ShowTalking();
        });

        // Cleared before recording so ReqPlayerTalk does not send text left over from an earlier
        // talk.
        SDKManager.speechToText = "";
        PhoneUtil.StartTalk();
    }

    // 获取自己在玩时，其他玩家的语音
    public void UpdatePlayerTalk(PlayerVoiceData vdata)
    {
        if (PhoneUtil.isInBackground)
        {
            return;
        }

        if (vdata.pid == World.pid)
        {
            // 自己的语音不需要处理
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240089), 2f);
            return;
        }

        if (!SettingCfg.isVoicePlay)
        {
            return;
        }
        if(vdata.type==(int)TalkType.Family)
        {
            if(!SettingCfg.isFamilyWarVoicePlay)
            {
                return;
            }
        }
        // 防止把重复的数据添加到dic中
        if (dicTalkData.ContainsKey(vdata.vcode))
        {
            // A repeated vcode only replaces the stored data. No second download starts, and isBan
            // is left as the incoming object has it.
            dicTalkData[vdata.vcode] = vdata;
        }
        else
        {
            // 添加到数据辞典
            if (IsBanPlayerVoice(vdata.pid))
            {
                // Banned clips skip the download and go straight through DownloadVoiceHandle into
                // the queue. The speaker's name still shows, but PlayTalk plays no audio.
                vdata.isBan = true;
                dicTalkData.Add(vdata.vcode, vdata);
                DownloadVoiceHandle(vdata.vcode);
            }
            else
            {
                vdata.isBan = false;
                dicTalkData.Add(vdata.vcode, vdata);
                Com.SDK.SDKManager.downloadVoice(vdata.vcode, Singleton<LoginModel>.Instance.serverId, vdata.path);
            }
        }
    }

    public void RedownloadVoice(string vcode)
    {
        if (dicTalkData.ContainsKey(vcode))
        {
            PlayerVoiceData vdata = dicTalkData[vcode];          
            Com.SDK.SDKManager.downloadVoice(vdata.vcode, Singleton<LoginModel>.Instance.serverId, vdata.path);
        }
    }

    // 语音下载完成
    public void DownloadVoiceHandle(string vcode)
    {        
        // Removing the entry turns a repeated call for the same vcode into a no-op. Opening
        // SpeechPlayView starts playback, because its Update dequeues talkQueue.
        if (dicTalkData.ContainsKey(vcode))
        {
            PlayerVoiceData vdata = dicTalkData[vcode];
            dicTalkData.Remove(vcode);
            talkQueue.Enqueue(vdata);

            if (!Singleton<SpeechPlayView>.Instance.isOpened)
            {
                Singleton<SpeechPlayView>.Instance.OpenView();
            }
        }
    }

    // 发送已经录制完毕的语音
    public void ReqPlayerTalk(string vcode)
    {
        MemoryStream stream = new MemoryStream();
        int type = (int)curTalkType;
        // The packet carries the talk type as a byte, the clip code and the recognised text.
        // SdkEndTalk afterwards ends the talk only if the model still reports it as active.
        LoginModule_10.Send_1008(stream, (byte)type, vcode, Com.SDK.SDKManager.speechToText);

        Singleton<SpeechPlayView>.Instance.SdkEndTalk();
    }

    // 屏蔽玩家语音
    public void BanPlayerVoice(ulong pid)
    {
        // Acts as a toggle: a second call for the same pid unbans the player, and the view then
        // refreshes its ban button sprite.
        if (!banList.Contains(pid))
            banList.Add(pid);
        else
            banList.Remove(pid);

        Singleton<SpeechPlayView>.Instance.UpdateBanStatus();
    }

    public bool IsBanPlayerVoice(ulong pid)
    {
        return banList.Contains(pid);
    }
}
