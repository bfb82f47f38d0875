/*
 * Incoming text bubble. Besides the text, it shows the sender's name, area label and a gender
 * sprite. It sizes WordBg the same way as the outgoing text item and hides the red point.
 */
using UnityEngine;

/// <summary>
/// 对方的聊天框
/// </summary>
public class ChatOtherMessageItem : ChatMessageParent
{
    private UILabel m_playerName;
    private UILabel m_address;
    private UISprite m_sex;

    private UISprite m_dialogue;

    public ChatOtherMessageItem(GameObject go)
        : base(go)
    {
        this.type = UIMessageBoxType.OtherText;

        m_playerName = transform.Find("Name").GetComponent<UILabel>();
        m_sex = transform.Find("Sex").GetComponent<UISprite>();
        m_address = transform.Find("AreaBg/Area").GetComponent<UILabel>();
        m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();

        m_redPoint.SetActive(false);
    }

    public override ChatMessageParent Clone() 
    {
        GameObject go = GameObject.Instantiate(this.gameObject) as GameObject;
        go.transform.SetParent(transform.parent, false);

        return new ChatOtherMessageItem(go);
    }

    public override void SetMessage(ChatMessageData data)
    {
        base.SetMessage(data);
        m_text.text = this.curData.content;
        m_playerName.text = this.curData.name;
        m_address.text = this.curData.address;
        // Only gender 1 selects "gender__man", and 0 or any other value selects "gender__woman".
        if (this.curData.gender == 1)
        {
            m_sex.spriteName = "gender__man";
        }
        else
        {
            m_sex.spriteName = "gender__woman";
        }

        ReSize();
    }

    protected override void ReSize()
    {
        // For example, 100x20 text with the default 42x30 gaps gives a 142x50 bubble.
        m_dialogue.width = (int)(m_text.width + this.dialogueGapWidth);
        m_dialogue.height = (int)(m_text.height + this.dialogueGapHeight);
        m_redPoint.SetActive(false);
    }
}
