/*
 * Binds one clickable row to a TReport: SetData stores the record and shows its name in LblAct,
 * and a click passes the stored record's id to ReportModel.SelectAction.
 */
using UnityEngine;
using Com.Data;

public class ActionItem : ItemView
{
    private UILabel m_lblAction;
    private TReport curData;

    public ActionItem(GameObject go)
    {
        transform = go.transform;
        this.FillNameData(transform);
        transform.GetComponent<Button>().onClick = ClickItem;
        m_lblAction = this.FindComponent<UILabel>("LblAct");
    }

    private void ClickItem(GameObject go)
    {
        ReportModel.Instance.SelectAction(curData.id);
    }

    public void SetData(TReport data)
    {
        curData = data;
        m_lblAction.text = curData.name;
    }
}
