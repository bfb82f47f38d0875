/*
 * Fills one GM command row from a TGm entry and turns its clicks into events. Name, format, and
 * either the history time or the description go into labels. Rows that need no parameter, or that
 * come from history, show a use button that fires UI_Gm_UseGm. Clicking the row fires
 * UI_Gm_SelectGm, and a static field keeps only one selection mark lit across all rows.
 */
using System;
using UnityEngine;
using Com.Data;
public class GmItem : ListItem<TGm>
{
    private UILabel m_lblName;
    private UILabel m_lblFormat;
    private UILabel m_lblDesc;
    private Button m_btnUse;

    /// <summary>
    /// Shared by every row: the mark of the last clicked row, hidden when another row is clicked.
    /// </summary>
    public static GameObject lastSelectedItem;

    private GameObject ImgSelected;
    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        (rootTransform.gameObject.GetComponent<Button>() as Button).onClick = OnSelect;
        ImgSelected = this.FindTransform("ImgSelected").gameObject;
        ImgSelected.SetActive(false);
        m_btnUse = this.FindComponent<Button>("BtnUse");
        m_btnUse.onClick += ClickBtnUse;
        m_lblName = this.FindComponent<UILabel>("LblName");
        m_lblDesc = this.FindComponent<UILabel>("LblDesc");
        m_lblFormat = this.FindComponent<UILabel>("LblFormat");
    }

    public override void SetData(TGm data)
    {
        base.SetData(data);
        m_lblName.text = String.IsNullOrEmpty(data.name) ? "" : data.name;
        m_lblFormat.text = String.IsNullOrEmpty(data.format) ? "" : data.format;
        if (data.isHistory)
        {
            m_lblDesc.text = String.IsNullOrEmpty(data.time) ? "" : data.time;
        }
        else
        {
            m_lblDesc.text = String.IsNullOrEmpty(data.desc) ? "" : data.desc;
        }
        // Commands that need a parameter hide the button, so they can only be picked by clicking
        // the row.
        if (!data.isNeedParam || data.isHistory)
        {
            m_btnUse.label.text = "使用";
            m_btnUse.SetActive(true);
        }
        else
        {
            m_btnUse.label.text = "选中";
            m_btnUse.SetActive(false);
        }
    }

    void ClickBtnUse(GameObject go)
    {
        // An empty content falls back to format, so the format text is sent instead.
        string temp = curData.content;
        if (string.IsNullOrEmpty(temp))
        {
            temp = curData.format;
        }
        if (!curData.isNeedParam || curData.isHistory)
        {
            EventDispatcher.TriggerEvent<TGm, string>(GameEvent.UI_Gm_UseGm, curData, temp);
        }
        else
        {
            EventDispatcher.TriggerEvent<TGm>(GameEvent.UI_Gm_SelectGm, curData);
        }
    }

    void OnSelect(GameObject go)
    {
        if (lastSelectedItem != null) lastSelectedItem.SetActive(false);
        lastSelectedItem = ImgSelected;
        lastSelectedItem.SetActive(true);
        EventDispatcher.TriggerEvent<TGm>(GameEvent.UI_Gm_SelectGm, curData);
    }
}
