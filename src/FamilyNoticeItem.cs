/*
 * Fills one notice row from FamilyNoticeData. The date comes from data.time, shown as
 * year-month-day, and the text from a language id with its arguments. The marker shows only when
 * isNew is 1. Init must run before SetData.
 */
using Com.Data;
using UnityEngine;

/// <summary>
/// 家族军情信息
/// </summary>
public class FamilyNoticeItem : ListItem<FamilyNoticeData>
{
    private Transform myTran;
    private UILabel m_lblDate;//日期
    private UILabel m_lblContend;//内容
    private GameObject m_goNew;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);

        m_lblDate = FindComponent<UILabel>("LblDate");
        m_lblContend = FindComponent<UILabel>("LblContend");
        m_goNew = FindTransform("ImgNew").gameObject;
    }

    public override void SetData(FamilyNoticeData data)
    {
        base.SetData(data);
        m_lblDate.text = CommonUtils.GetDateTimeBySecond(data.time).ToString("yyyy-MM-dd");
        m_lblContend.text = TLanguage.GetContent(data.chineseId, data.args.ToArray());
        m_goNew.SetActive(data.isNew == 1);
    }
}
