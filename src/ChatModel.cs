/*
 * Holds the state of private chat: the contact list, message history per player id, the selected
 * conversation and the voice-message flags. Requests go out through ChatControl.
 * TalkToPersonHandle and UpdateMsgList take the 3600 and 3601 replies, rebuild the data and drive
 * ChatPmView. A text or voice the player sends waits in tmpMySendMsg until AddMyMessageToView
 * appends it. Time labels are decided as messages are added, using curShowTime and the one-hour
 * gap. Switching user clears the lists and the selection through the event registered in the
 * constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.SDK;
using DORVOZA.Common;
public class ChatModel : BaseModel<ChatModel>
{
    /// <summary>
    /// Compared with the difference between send times; for example, labels at 1000 and then 4700
    /// differ by 3700, which exceeds 3600, so 4700 gets a label, while 4600 would not.
    /// </summary>
    public const uint SHOW_TIME_GAP = 60 * 60; // 1 小时间隔显示 1次时间

    public List<ChatPersonData> talkToList;
    /// <summary>
    /// History per player id. UpdateMsgList appends to an existing list instead of replacing it.
    /// </summary>
    public Dictionary<ulong,List<ChatMessageData>> chatMsgDic;
    /// <summary>
    /// Waits for AddMyMessageToView, which appends it and sets it back to null.
    /// </summary>
    public ChatMessageData tmpMySendMsg;    //记录用于直接显示自己发送的信息

    private UIAtlas _atlas;
    public UIAtlas atlas
    {
        get { return _atlas; }
        private set { _atlas = value; }
    }

    public ulong curOpenPid = 0;    // 即将打开 哪个人的 聊天框
    public ulong curTalkPid = 0;    //当前聊天的人	聊天窗口
    /// <summary>
    /// Passed to ChatPmView by UpdateMsgList and reset to false right after that.
    /// </summary>
    public bool IsChangePerson = false;//是否切换升人 强制更新聊天框
    /// <summary>
    /// When true, the next contact-list reply only refreshes the list instead of opening the view.
    /// </summary>
    private bool IsOnlyUpdate = false;  //仅更新聊天对象列表

    //每个人的消息界面记录
    private uint curShowTime = 0;   // 仅在 界面刷新之前用来记录上次时间 

    public ulong curHandlePid = 0;  // 当前 具体操作 语音气泡的 对象 uuid
    // 是播放自动
    public bool isAutoPlayVoice = false;
    // 取消/停止
    public bool isChatTalking = false;
    public bool isChatPlaying = false;
    /// <summary>
    /// Codes waiting to play. DownVoiceFinish plays only codes still listed here.
    /// </summary>
    public List<string> playVcodeList = new List<string>();
    public ChatModel()
    {
        talkToList = new List<ChatPersonData>();
        chatMsgDic = new Dictionary<ulong, List<ChatMessageData>>();
        // Registers ResetChatData so that switching user clears the chat state.
        EventDispatcher.AddEventListener(GameEvent.Switch_User_Complete, ResetChatData);
    }
  

    /// <summary>
    /// 切换账号
    /// </summary>
    private void ResetChatData()
    {
        curOpenPid = 0;
        curTalkPid = 0;
        curHandlePid = 0;
        IsChangePerson = false;
        tmpMySendMsg = null;

        // Cleared in place rather than replaced, so anything holding these collections sees them
        // empty.
        talkToList.Clear();
        chatMsgDic.Clear();
        playVcodeList.Clear();
    }

    public void OpenChatPmView(ulong pid = 0)
    {
        // Remembered so the view knows whose chat to open once the contact-list reply arrives.
        curOpenPid = pid;
        // 针对 性能优化的考虑，进入聊天界面强制获取联系人
        Singleton<ChatControl>.Instance.Send3600_TalkToPerson(pid);
    }

    public void TalkToPersonHandle(Com.Net.ShowPrivatePlayerInfoMsg_3600 msg)
    {
        // Rebuilds the whole list from the reply, in reply order.
        talkToList.Clear();
        for(int i=0;i<msg.sc_info_list.Count;i++)
        {
            var data = new ChatPersonData();
            data.SetData(msg.sc_info_list[i]);
            talkToList.Add(data);
        }
        // The flag is reset after use, so only the one reply that set it skips opening the view.
        if(IsOnlyUpdate)
        {
            Singleton<ChatPmView>.Instance.UpdateTalkToList();
            IsOnlyUpdate = false;
        }
        else
            Singleton<ChatPmView>.Instance.OpenView();
    }

    /// <summary>
    /// Removes the first matching contact and drops that player's history. If the view is open, it
    /// refreshes, and when the removed player was the one in conversation it moves to the first
    /// remaining contact.
    /// </summary>
    public void DeletePerson(ulong pid)
    {
        int removeIndex=0;
        bool isExist = false;
        for(int i=0;i<talkToList.Count;i++)
        {
            if(talkToList[i].pid==pid)
            {
                removeIndex = i;
                isExist = true;
                break;
            }
        }
        if (isExist)
            talkToList.RemoveAt(removeIndex);
        if (chatMsgDic.ContainsKey(pid))
            chatMsgDic.Remove(pid);
        if(Singleton<ChatPmView>.Instance.isOpened)
        {
            Singleton<ChatPmView>.Instance.UpdateTalkToList();
            if (pid == this.curTalkPid)
                AutoSelectTheFirst();
        }
    }

    public void AutoSelectTheFirst()
    {
        if(talkToList.Count>0)
        {
            // The loop stops after one pass, so this selects talkToList[0].
            for(int i=0;i<talkToList.Count;i++)
            {
                this.TalkToPerson(talkToList[i].pid);
                break;
            }
        }
        else
        {
            // With no contacts left, it clears the selection and the message area.
            curTalkPid = 0;
            isAutoPlayVoice = false;
            Singleton<ChatPmView>.Instance.ClearMessage();
        }
    }

    /// <summary>
    /// 聚焦到某人
    /// </summary>
    public void TalkToPerson(ulong pid)
    {
        // Reselecting the current person asks for messages with the extra argument 1, the same
        // call used when new messages arrive. A different person resets auto-play and marks the
        // next UpdateMsgList as a person change.
        if (curTalkPid == pid)
        {
            Singleton<ChatControl>.Instance.Send3601_GetMessageList(pid, 1);
        }
        else
        {
            curTalkPid = pid;
            IsChangePerson = true;
            isAutoPlayVoice = false;
            Singleton<ChatControl>.Instance.Send3601_GetMessageList(pid);

        }
        // Clears the new-message mark for this contact.
        UpdateNewMsgData(pid, false);
        Singleton<ChatPmView>.Instance.UpdateTalkTo();
    }
    /// <summary>
    /// 界面更新 自动播放状态
    /// </summary>
    public void ChangeAutoPlay()
    {
        // GetPersonData never returns null, so an unknown pid reads the flag from a fresh
        // ChatPersonData.
        isAutoPlayVoice = GetPersonData(curTalkPid).isAutoPlayVoice;
    }
    /// <summary>
    /// Updates the first matching contact and the shared flag, then raises ChatPm_AutoPlayVoice
    /// with curTalkPid.
    /// </summary>
    public void UpdateAutoPlay(ulong pid,bool isAuto)
    {
        for(int i=0;i<talkToList.Count;i++)
        {
            if(talkToList[i].pid==pid)
            {
                talkToList[i].isAutoPlayVoice = isAuto;

                break;
            }
        }
        isAutoPlayVoice = isAuto;
        EventDispatcher.TriggerEvent<ulong,bool>(GameEvent.ChatPm_AutoPlayVoice,curTalkPid,isAuto);
    }
    /// <summary>
    /// 独立响应 聊天频繁来往的的新消息
    /// </summary>
    public void UpdateNewMsgNotice(ulong pid,bool haveNew)
    {
        // For a known contact, it stores the mark and fetches messages only if that contact is
        // open and has something new; otherwise only the view's notice is updated. For an unknown
        // sender, it requests the contact list again in refresh-only mode.
        if (IsTalkListContains(pid))
        {
            UpdateNewMsgData(pid, haveNew);
            if (curTalkPid == pid)
            {
                if(haveNew)
                    Singleton<ChatControl>.Instance.Send3601_GetMessageList(pid, 1);
            }
            else
                Singleton<ChatPmView>.Instance.UpdateNewMsgNotice(pid, haveNew);
        }
        else
        {
            IsOnlyUpdate = true;
            Singleton<ChatControl>.Instance.Send3600_TalkToPerson(curTalkPid);
        }
        
    }
    public void UpdateNewMsgData(ulong pid,bool haveNew)
    {
        for (int i = 0; i < talkToList.Count; i++)
        {
            if (talkToList[i].pid == pid)
            {
                talkToList[i].isHaveNewMsg = haveNew;
                return;
            }
        }
    }

    /// <summary>
    /// Builds ChatMessageData for each entry, attaching the current contact's data, then appends
    /// them to history and hands only the new batch to the view.
    /// </summary>
    public void UpdateMsgList(Com.Net.GetPlayerChatInfoMsg_3601 msg)
    {
        List<ChatMessageData> list = new List<ChatMessageData>();
        ChatPersonData person = GetPersonData(curTalkPid);
        // When is_new is 0, labelling restarts, so the first message of the batch always shows its
        // time.
        if (msg.is_new == 0)
            curShowTime = 0;
        for (int i = 0; i < msg.sc_msg_list.Count;i++)
        {
            var data = new ChatMessageData();
            data.SetData(msg.sc_msg_list[i], person,msg.is_new);

            // The first message, and any message more than SHOW_TIME_GAP after the last labelled
            // one, gets a time label and becomes the new reference.
            if (curShowTime == 0) 
            { 
                curShowTime = data.sendTime; 
                data.isShowTime = true;
            }
            else if (data.sendTime - curShowTime > SHOW_TIME_GAP)
            {
                curShowTime = data.sendTime;                
                data.isShowTime = true;
            }
            list.Add(data);
        }
        if (chatMsgDic.ContainsKey(msg.pid))
            chatMsgDic[msg.pid].AddRange(list);
        else
            chatMsgDic.Add(msg.pid, list);
        
        Singleton<ChatPmView>.Instance.UpdateMessageList(list,IsChangePerson);
        IsChangePerson = false;
    }

    /// <summary>
    /// 添加我自己发送的消息
    /// </summary>
    public  void AddTextMessage(string text)
    {
        // Builds the local copy before sending 3602, so AddMyMessageToView can show it.
        var data = new ChatMessageData();
        data.SetMyText(text);
        tmpMySendMsg = data;
        Singleton<ChatControl>.Instance.Send3602_SendMessage(new SendMsgData(text));
    }

    /// <summary>
    /// 立即将自己的消息 添加到 界面中
    /// </summary>
    public void AddMyMessageToView()
    {
        // Ensures a history list exists for the open conversation even when there is no pending
        // message.
        if (!chatMsgDic.ContainsKey(curTalkPid))
            chatMsgDic.Add(curTalkPid, new List<ChatMessageData>());
        if (tmpMySendMsg == null)
            return;

        // Uses the same labelling rule as UpdateMsgList, so the player's own message can start a
        // new time label.
        if (curShowTime == 0)
        {
            curShowTime = tmpMySendMsg.sendTime;
            tmpMySendMsg.isShowTime = true;
        }
        else if (tmpMySendMsg.sendTime - curShowTime > SHOW_TIME_GAP)
        {
            curShowTime = tmpMySendMsg.sendTime;
            tmpMySendMsg.isShowTime = true;
        }

        chatMsgDic[curTalkPid].Add(tmpMySendMsg);
        Singleton<ChatPmView>.Instance.AddMessage(tmpMySendMsg);
        tmpMySendMsg = null;
    }

    /// <summary>
    /// Builds a new object for this player's own pid. Otherwise it returns the shared list entry,
    /// so changes made through it reach talkToList, or a fresh empty object when the pid is not
    /// found.
    /// </summary>
    public ChatPersonData GetPersonData(ulong pid)
    {
        ChatPersonData person;
        if (pid == World.pid)
        {
            person = new ChatPersonData(pid);
        }
        else
        {
            person = new ChatPersonData();
            for (int i = 0; i < talkToList.Count; i++)
            {
                if (talkToList[i].pid == pid)
                {
                    person = talkToList[i];
                    break;
                }
            }
        }
        return person;
    }

    public bool IsTalkListContains(ulong pid)
    {
        bool isContains = false;
        for (int i = 0; i < talkToList.Count; i++)
        {
            if (talkToList[i].pid == pid)
            {
                isContains = true;
                break;
            }
        }
        return isContains;
    }

    public void ShowBtnsView(ulong pid,Vector3 pos)
    {
        // Remembers which player the button menu acts on.
        curHandlePid = pid;
        Singleton<ChatPmView>.Instance.ShowBtnsView(true, pos);
    }

    public void UpdateVoiceIsListen(ulong pid,ulong msgId)
    {
        // Marks only the first message with that id, and only if a history exists. The 3606
        // request is sent either way.
        if (chatMsgDic.ContainsKey(pid))
        {
            List<ChatMessageData> list = chatMsgDic[pid];
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].msgId == msgId)
                {
                    list[i].isListen = true;
                    break;
                }
            }
        }

        Singleton<ChatControl>.Instance.Send3606_UpdateVoiceMsgPlay(pid, msgId);
    }

    public void StarTalk()
    {
        isChatTalking = true;
        PhoneUtil.StartTalk();
    }
    public void CancleTalk()
    {
        isChatTalking = false;
        PhoneUtil.StopTalk();
    }
    public void StopTalk()
    {

        PhoneUtil.StopTalk();
        // In the editor it simulates a finished recording with test data.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            RecordFinish("testVcode", "这是一个语音测试啊啊啊啊哈～");
        }
    }

    /// <summary>
    /// Accepted only while a recording is active. It sends the voice at once and keeps a local copy
    /// for AddMyMessageToView.
    /// </summary>
    public void RecordFinish(string vcode, string text)
    {
        if (!isChatTalking)
            return;
        isChatTalking = false;
        Singleton<ChatControl>.Instance.Send3602_SendMessage(new SendMsgData( text, vcode));

        var data = new ChatMessageData();
        data.SetMyVoice(text,vcode);
        tmpMySendMsg = data;
    }
    public void RecordFailed(string text)
    {
        if (!isChatTalking)
            return;
        isChatTalking = false;
    }

    public void PlayVoice(string vcode)
    {
        // Plays at once if the file is cached under persistentDataPath/audio, otherwise downloads
        // it to that path.
        isChatPlaying = true;
        playVcodeList.Add(vcode);

        string savePath = Application.persistentDataPath + "/audio/" + vcode + ".amr";
        if (System.IO.File.Exists(savePath))
        {
            DownVoiceFinish(vcode);
        }
        else
        {
            SDKManager.downloadVoice(vcode, Singleton<LoginModel>.Instance.serverId, savePath);
        }

    }
    public void StopPlayVoice()
    {

        // Only clears the flag, so a later PlayFinish raises no event.
        isChatPlaying = false;
    }

    public void DownVoiceFinish(string vcode)
    {
        // Each listed code plays once per request and is removed before playback.
        if (playVcodeList.Contains(vcode))
        {
            playVcodeList.Remove(vcode);
            SoundManager.IsSilent = true;   //静音， 防止背景音干扰
            string savePath = Application.persistentDataPath + "/audio/" + vcode + ".amr";
            PhoneUtil.PlayTalk(savePath,vcode);            
        }
    }
    public void PlayFinish(string text)
    {
        // Raises ChatPm_PlayVoiceEnd only while playback is active.
        if (!isChatPlaying)
            return;
        isChatPlaying = false;
        EventDispatcher.TriggerEvent(GameEvent.ChatPm_PlayVoiceEnd);
    }
    public void PlayFailed(string text)
    {
        if (!isChatPlaying)
            return;
        isChatPlaying = false;
    }

    /// <summary>
    /// 设置　快速聊天的　 快捷表情
    /// </summary>
    public void SetFaceAtlas(GameObject obj)
    {
        // Takes the UIAtlas component that GetFace reads. GetFace needs this to be called first.
        atlas = obj.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// 返回指定下标的表情 标记字符串
    /// </summary>
    public string GetFace(int index)
    {
        // Returns the sprite name at the index, or null when it is out of range; for example, with
        // 20 sprites, 19 is valid and 20 or -1 return null.
        BetterList<string> list = atlas.GetListOfSprites();
        if (index < list.size && index >= 0)
            return list[index];
        return null;
    }


}
