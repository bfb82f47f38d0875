/*
 * Wraps one team input row. SetData labels the row with its index through language entry 241096.
 * SetValue fills the text field, and Value reads back what was entered.
 */
using UnityEngine;
using Com.Data;

public class CorpsTeamInputItem : ItemView
{
    int curIndex;
    UILabel m_lblTxt;
    UIInput m_inputTeam;
    public CorpsTeamInputItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);
		m_lblTxt = FindComponent<UILabel>("TtlCorpsNum");
        m_inputTeam = FindComponent<UIInput>("InputItem");
    }

    public void SetData(int index)
    {
        curIndex = index;
        m_lblTxt.text = Com.Data.TLanguage.GetContent(241096, index);

    }

    public void SetValue(string text)
    {
        m_inputTeam.value = text;
    }

    public string Value
    {
        get { return m_inputTeam.value; }
    }
    
}
