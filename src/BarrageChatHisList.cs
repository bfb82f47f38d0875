/*
 * Keeps a capped, scrolling history of chat rows plus one shared "more" popup with mute and report
 * actions. Once the cap is reached, AddMsg recycles the oldest row, shifts the existing rows up,
 * and binds the new row at the bottom slot. The popup follows whichever row SetMoreData selected,
 * and it closes when that row is recycled or the panel is toggled. Init must run first, since it
 * finds the scroll view, the template and the popup.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class BarrageChatHisList
{
    /// <summary>
    /// At most 30 rows exist at once; the 31st message reuses the oldest row's GameObject.
    /// </summary>
    const int MaxNum = 30;
    List<BarrageChatHisItem> itemList = new List<BarrageChatHisItem>();
    private GameObject go;
    private UIScrollView scrollView;
    private GameObject itemClone;

    private GameObject goMore;
    private Button btnForbidden;
    private UILabel lbForbidden;

    private BarrageChatHisItem currentSelectItem;

    public void Init(GameObject go)
    {
        this.go = go;
        scrollView = go.transform.FindChild("ChatHisList").GetComponent<UIScrollView>();
        itemClone = scrollView.transform.FindChild("ChatHisItem").gameObject;
        itemClone.gameObject.SetActive(false);

        go.transform.FindChild("BtnClose").GetComponent<Button>().onClick = (GameObject go1) =>
            {
                SetActive(false);
            };

        if (go.transform.FindChild("GoMore") != null)
        {
            goMore = go.transform.FindChild("GoMore").gameObject;
            goMore.SetActive(false);
            btnForbidden = goMore.transform.FindChild("BtnForbidden").GetComponent<Button>();
            lbForbidden = btnForbidden.transform.FindChild("LbForbidden").GetComponent<UILabel>();

            // Both popup buttons act on currentSelectItem, so they rely on the popup being visible
            // only while a row is selected.
            btnForbidden.onClick = (GameObject go3)=>
                {
                    Singleton<WatchManager>.Instance.SwitchForbidden(currentSelectItem.pid);
                    UpdateForbiddenState();
                };

            Button btnReport = goMore.transform.FindChild("BtnReport").GetComponent<Button>();
            btnReport.onClick = (GameObject go3) =>
                {
                    Singleton<ReportModel>.Instance.OpenReportView(currentSelectItem.pid,currentSelectItem.name,ReportType.Watch,0); 
                };
        }
    }
    public void AddMsg(string msg, byte gender, UInt64 pid, string name)
    {
        GameObject item;
        if (itemList.Count >= MaxNum)
        {
            item = itemList[0].gameObject;
            // The popup must close before the oldest row is reused, or it would stay pinned to a
            // row that now shows a different sender.
            if (currentSelectItem == itemList[0])
                CloseMore();
            itemList.RemoveAt(0);
        }
        else
        {
            item = GameObject.Instantiate(itemClone);
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            // Each existing row moves up 50 units. After three messages the oldest sits at y
            // 176+100 = 276, and the newest takes y 176.
            itemList[i].transform.localPosition = new Vector2(itemList[i].transform.localPosition.x, itemList[i].transform.localPosition.y + 50);
        }
        item.transform.parent = scrollView.transform;
        itemList.Add(new BarrageChatHisItem());
        itemList[itemList.Count - 1].Init(item, msg, gender, pid, name,this);

        // Keeps the popup level with its selected row, which has just moved up 50.
        UpdateMorePosition(); 
    }

    public void SetActive(bool active)
    {
        go.SetActive(active);
        CloseMore();
    }

    public bool IsActive
    {
        get
        {
            return go.activeInHierarchy;
        }
    }

    public void Clear()
    {
        // Only hides the row objects; their entries stay in itemList and still count toward
        // MaxNum.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
    }
    
    public void UpdateForbidden()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].UpdateForbidden();
        }
    }

    public void SetMoreData(BarrageChatHisItem item)
    {
        // Clicking the More button of the selected row again closes the popup; clicking another
        // row's button moves the popup there.
        if (currentSelectItem == item)
        {
            CloseMore();
        }
        else
        {
            currentSelectItem = item; 
            goMore.SetActive(true);
            UpdateMorePosition();
            UpdateForbiddenState();
        }
    }

    void UpdateMorePosition()
    {
        if (goMore == null || currentSelectItem == null)
            return;
        goMore.transform.position = new Vector3(goMore.transform.position.x, currentSelectItem.transform.position.y);
    }

    void UpdateForbiddenState()
    {
        if (Singleton<WatchManager>.Instance.IsForbidden(currentSelectItem.pid))
            lbForbidden.text = TLanguage.GetContent(240982);
        else
            lbForbidden.text = TLanguage.GetContent(240981);
    }

    public void CloseMore()
    {
        if (goMore == null)
            return;
        currentSelectItem = null;
        goMore.SetActive(false);
    }
}
