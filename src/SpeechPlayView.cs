/*
 * Top-layer panel that shows both the local recording countdown and the playback of other players'
 * clips, driven by SpeechModel's flags and queue. Update polls every frame. Once half a second has
 * passed since the last clip started, and nothing is recording or playing in SpeechModel or
 * ChatManager, it dequeues the next clip, or closes the view when the queue is empty. Recording
 * ends when the five-step countdown runs out or when SdkEndTalk is called. Playback ends after
 * seven CheckPlayEnd ticks. Both endings restore sound and music according to SettingCfg.
 */
using Com.Data;
using UnityEngine;
using System.IO;
using Com.SDK;
using DORVOZA.Common;

public class SpeechPlayView : BaseView<SpeechPlayView>
{
    public override string prefabName
    {
        get
        {
            return "SpeechPlayView";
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

    public override bool isCloseMainUI
    {
        get
        {
            return false;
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
            return ViewLayer.TopUI;
        }
    }

    public override bool isDestory
    {
        get
        {
            return false;
        }
    }

    public override bool isHideFxWhenOpen
    {
        get
        {
            return false;
        }
    }

    private GameObject goVoiceTalk;
    private UILabel lblTalkCdTime;

    private GameObject goVoicePlay;
    private Button btnVoiceAddFocus;
    private UILabel lblVoicePlayer;
    private AddFollowButton addVoiceFollowButton;
    private Button btnBan;
    private PlayerVoiceData curData;

    protected override void Init()
    {
        goVoiceTalk = FindTransform("GoVoiceTalk").gameObject;
        goVoiceTalk.SetActive(false);
        lblTalkCdTime = FindComponent<UILabel>("LblTalkDesc");

        goVoicePlay = FindTransform("GoVoicePlay").gameObject;
        btnVoiceAddFocus = FindComponent<Button>("BtnVoiceAdd");
        addVoiceFollowButton = AddFollowButton.Decorate(btnVoiceAddFocus);
        lblVoicePlayer = FindComponent<UILabel>("LblVoicePlayer");
        btnBan = FindComponent<Button>("BtnBan");
        btnBan.onClick = ClickBanVoice;

    }
    private void ClickBanVoice(GameObject go)
    {
        Singleton<SpeechModel>.Instance.BanPlayerVoice(curData.pid);
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // Both panels start hidden, so the view shows nothing until ShowTalking or PlayTalk
        // activates one.
        goVoicePlay.SetActive(false);
        goVoiceTalk.SetActive(false);
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();

        goVoicePlay.SetActive(false);
        goVoiceTalk.SetActive(false);
    }

    private float playTalkTimeGap = 0;
    private int timerTalkCount = 5;
    public override void Update()
    {
        base.Update();

        playTalkTimeGap += World.logicFrameTime;
        // playTalkTimeGap is reset only when a clip starts. After a clip longer than 0.5 s, the
        // next queued one therefore starts on the first frame the busy flags clear.
        if (playTalkTimeGap >= 0.5f)
        {
            // 检测自己是否已经录音中或数据还没有播放完毕，如果是，则先等待
            if (Singleton<SpeechModel>.Instance.isTalking || Singleton<ChatManager>.Instance.isTalking)
                return;
            // 检测目前是否有正在播放的语音，如果是，则先等待
            if (Singleton<SpeechModel>.Instance.isPlayingTalk || Singleton<ChatManager>.Instance.isPlaying)
                return;

            if (Singleton<SpeechModel>.Instance.talkQueue.Count > 0)
            {
                playTalkTimeGap = 0;
                PlayTalk(Singleton<SpeechModel>.Instance.talkQueue.Dequeue());
            }
            else
            {
                CloseView();
            }
        }
    }

    // 显示说话界面
    public void ShowTalking()
    {
        if (goVoiceTalk == null)
            return;

        goVoiceTalk.SetActive(true);

        // The old timer is removed first so a repeated ShowTalking does not leave two countdowns
        // running. Starting from 5, the label shows 5, 4, 3, 2, 1 on successive ticks, and the
        // sixth tick ends the talk.
        timerTalkCount = 5;
        TimerHeap.DelTimer(timerTalk);
        timerTalk = TimerHeap.AddTimer(0, 1000, TalkCdTimer);
    }

    uint timerTalk;
    private void TalkCdTimer()
    {
        if (goVoiceTalk == null)
            return;

        if (timerTalkCount > 0)
        {
            lblTalkCdTime.text = TLanguage.GetContent(240086, timerTalkCount);
            timerTalkCount--;
        }
        else
        {
            EndTalkHandle();
        }
    }

    // 根据语音SDK结束了处理了语音信息后来调用这个方法
    public void SdkEndTalk()
    {
        if (goVoiceTalk == null)
            return;

        if (!Singleton<SpeechModel>.Instance.isTalking)
            return;

        // 防止重复调用此方法
        if (timerTalkCount > 0)
        {
            // A countdown that reached 0 has already ended the talk, so only a talk still counting
            // down is ended here. Setting the count to 0 makes any later call skip.
            EndTalkHandle();
            timerTalkCount = 0;
        }
    }

    public void EndTalkHandle()
    {
        TimerHeap.DelTimer(timerTalk);

        Singleton<SpeechModel>.Instance.isTalking = false;

        goVoiceTalk.SetActive(false);

        PhoneUtil.StopTalk();

        // 触发说话结束时间
        EventDispatcher.TriggerEvent<TalkType>(SpeechEvent.TalkEnd, Singleton<SpeechModel>.Instance.curTalkType);

        // 静音取消
        if (SettingCfg.isOpenSound)
            SoundManager.IsSoundSilent = false;
        // Each channel is unsilenced only if it is enabled in settings, so a channel disabled
        // there stays muted after StartTalk's IsSilent.
        if (SettingCfg.isOpenMusic)
            SoundManager.IsMusicSilent = false;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // isTalking is already false here, so the SdkEndTalk call reached through
            // ReqPlayerTalk returns early and the talk is not ended twice.
            Singleton<SpeechModel>.Instance.ReqPlayerTalk("pctest");
        }
    }

    // 播放玩家交谈内容
    public void PlayTalk(PlayerVoiceData vdata)
    {
        if (goVoicePlay == null)
            return;

        // With voice playback switched off, the dequeued clip is dropped and isPlayingTalk stays
        // false, so Update moves on to the next item.
        if (!SettingCfg.isVoicePlay)
        {
            return;
        }
        curData = vdata;
        Singleton<SpeechModel>.Instance.isPlayingTalk = true;

        // Banned clips still occupy the panel and run the full check timer, but no audio plays and
        // sound is not muted.
        if (!curData.isBan)
        {
            // 静音
            SoundManager.IsSilent = true;
            PhoneUtil.PlayTalk(vdata.path, vdata.vcode);
        }
       

        goVoicePlay.SetActive(true);
        UpdateBanStatus();
        if (vdata.type == (int)TalkType.Family)
            lblVoicePlayer.text = "[家]" + vdata.name;
        else if (vdata.type == (int)TalkType.Team)
            lblVoicePlayer.text = "[队]" + vdata.name;
        else
            lblVoicePlayer.text = vdata.name;

        // 设置关注按钮
        addVoiceFollowButton.SetIdWithoutAi(vdata.pid);

        // 定期检查播放状态，超过录音最大时间则结束播放

        TimerHeap.DelTimer(checkPlayEndTimer);
        checkCount = 0;
        // CheckPlayEnd calls PlayTalkEnd on its seventh tick (checkCount 7 > 6), regardless of
        // when the audio itself finishes.
        checkPlayEndTimer = TimerHeap.AddTimer(0, 1000, CheckPlayEnd);
    }

    private uint checkPlayEndTimer = uint.MaxValue;
    private int checkCount = 0;
    // 目前录音只存七秒
    private void CheckPlayEnd()
    {
        checkCount++;
        if (checkCount > 6)
        {
            // 播放结束
            PlayTalkEnd();
        }
    }

    public void PlayTalkEnd()
    {        
        // The timer is removed before the null check so it stops even when the panel objects are
        // gone.
        TimerHeap.DelTimer(checkPlayEndTimer);

        if (goVoicePlay == null)
            return;

        // 删除
        if (File.Exists(curData.path))
        {
            // IO errors while deleting the played clip file are ignored, so playback still
            // finishes.
            try
            {
                File.Delete(curData.path);
            }
            catch
            {
            }
        }
        goVoicePlay.SetActive(false);

        // 静音取消
        if (SettingCfg.isOpenSound)
            SoundManager.IsSoundSilent = false;
        if (SettingCfg.isOpenMusic)
            SoundManager.IsMusicSilent = false;

        // Clearing this lets Update dequeue the next clip.
        Singleton<SpeechModel>.Instance.isPlayingTalk = false; // 播放结束
    }
    public void UpdateBanStatus() {
        if (btnBan == null)
            return;
        // The sprite reflects whether the current speaker is in SpeechModel.banList.
        if (Singleton<SpeechModel>.Instance.IsBanPlayerVoice(curData.pid))
        {
            btnBan.background.spriteName = "button-jie";
        }
        else
        {
            btnBan.background.spriteName = "button-jin";
        }

    }
}
