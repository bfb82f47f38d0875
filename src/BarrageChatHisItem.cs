/*
 * Binds one chat-history row object to a sender. It fills in the message text and gender icon. It
 * also wires buttons that open the sender's profile, toggle their muted state through
 * WatchManager, and ask the owning BarrageChatHisList to show or hide its shared "more" popup for
 * this row.
 */
using System;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class BarrageChatHisItem
{
    public GameObject gameObject;
    public UInt64 pid;

    Button btnForbidden;
    UILabel lbForbidden;
    BarrageChatHisList chatHisList;

    Button btnMore;
    public string name;

    public Transform transform
    {
        get
        {
            return gameObject.transform;
        }
    }

    public void Init(GameObject go,string msg,byte gender, UInt64 pid, string name, BarrageChatHisList chatHisList)
    {
        gameObject = go;
        this.pid = pid;
        this.name = name;
        this.chatHisList = chatHisList;
        go.SetActive(true);
        // Every new row starts at the same slot; BarrageChatHisList.AddMsg moves the older rows up
        // before calling this.
        go.transform.localPosition = new Vector3(-74, 176, 0);
        go.transform.localScale = Vector3.one;

        go.transform.FindChild("LbMsg").GetComponent<UILabel>().text = msg;
        // Only gender 1 gets the boy icon; every other value shows the girl icon.
        go.transform.FindChild("ImgSex").GetComponent<UISprite>().spriteName = gender == 1 ? "icon_boy" : "icon_girl";

        Button btnHisItemInfo = go.transform.FindChild("BtnHisItemInfo").GetComponent<Button>();
        btnHisItemInfo.onClick = (GameObject go1) =>
        {
            Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(pid, false, false);
        };
        if (gameObject.transform.FindChild("BtnForbidden") != null)
        {
            btnForbidden = gameObject.transform.FindChild("BtnForbidden").GetComponent<Button>();
            lbForbidden = btnForbidden.transform.FindChild("LbForbidden").GetComponent<UILabel>();
            UpdateForbidden();
            btnForbidden.onClick = (GameObject go2) =>
            {
                Singleton<WatchManager>.Instance.SwitchForbidden(pid);
                // The whole list is refreshed, not just this row, so every row for the same pid
                // shows the new mute state.
                chatHisList.UpdateForbidden();
            };
        }
        if(gameObject.transform.FindChild("BtnMore") != null)
        {
            btnMore = gameObject.transform.FindChild("BtnMore").GetComponent<Button>();
            btnMore.onClick = (GameObject go4) =>
            {
                chatHisList.SetMoreData(this); 
            };
        }

    }

    /// <summary>
    /// Does nothing on rows without a forbidden button; otherwise it picks the label text from the
    /// current mute state in WatchManager.
    /// </summary>
    public void UpdateForbidden()
    {
        if (btnForbidden == null)
            return;

        if (Singleton<WatchManager>.Instance.IsForbidden(pid))
            lbForbidden.text = TLanguage.GetContent(240982);
        else
            lbForbidden.text = TLanguage.GetContent(240981);
    }
}
