/*
 * Outgoing text bubble: the ChatText is pivoted right, SetMessage sets the content, and ReSize
 * stretches WordBg to the text size plus the gaps, so 200x40 text gives a 242x70 bubble. ReSize
 * also hides the red point.
 */
using UnityEngine;

public class ChatMyMessageItem : ChatMessageParent
{
    private UISprite m_dialogue;

    public ChatMyMessageItem(GameObject go)
        : base(go)
    {
        this.type = UIMessageBoxType.MyText;
        m_text._pivot = UIWidget.Pivot.Right;
        m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
    }

    public override ChatMessageParent Clone()
    {
        GameObject go = GameObject.Instantiate(this.gameObject) as GameObject;
        go.transform.SetParent(transform.parent, false);

        return new ChatMyMessageItem(go);
    }

    public override void SetMessage(ChatMessageData data)
    {
        base.SetMessage(data);
        m_text.text = this.curData.content;

        ReSize();
    }

    protected override void ReSize()
    {
        m_dialogue.width = (int)(m_text.width + this.dialogueGapWidth);
        m_dialogue.height = (int)(m_text.height + this.dialogueGapHeight);
        m_redPoint.SetActive(false);
    }
}
