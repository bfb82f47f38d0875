/*
 * Shows the local user's own painting-share chat message: the base text label gets the message
 * text plus a fixed view prompt, and the bubble is sized to that label. Tapping the bubble passes
 * the sender's Uuid to the chat controller's onClickCanvass hook, if one is registered.
 */
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using UnityEngine;

namespace DORVOZA.CCHalf.UI
{

    /// <summary>
    /// 晒画的消息盒子 Me
    /// </summary>
    public class CSUIMyCanvassBox : CSUIMessageBox
    {
        private UISprite m_dialogue;    // 聊天框

        private UIButton m_dlgBtn;

        private UILabel m_content;

        public CSUIMyCanvassBox(GameObject go)
            : base(go)
        {
            type = UIMessageBoxType.MyCanvass;
            m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
            m_dlgBtn = m_dialogue.GetComponent<UIButton>();
            m_content = transform.Find("CSWord/Word").GetComponent<UILabel>();

            EventDelegate.Add(m_dlgBtn.onClick, OnDlgBtn);

            m_redPoint.SetActive(false);

        }

        void OnDlgBtn()
        {
            if (CSSingleton<CSChatController>.Instance.onClickCanvass != null)
            {
                CSSingleton<CSChatController>.Instance.onClickCanvass(message.FromUser._User.UserBase.Uuid);
            }
        }

		public override void SetMessage(CSMessage msg)
		{
			base.SetMessage(msg);
			// ReSize must follow the text change, because the bubble size is read from the label's
			// current width and height.
			m_text.text = msg.Text + " 立即查看";

			ReSize();
		}

        public override void ShowRedPoint()
        {
            m_redPoint.SetActive(true);
        }

        /// <summary>
        /// 重新调整聊天框及尖角的位置
        /// </summary>
        protected override void ReSize()
        {
            // Bubble size is the label size plus the base gaps, truncated to int; a 180 by 40
            // label with gaps of 30 and 20 gives 210 by 60. The red point is also hidden on every
            // resize.
            m_dialogue.width = (int)(m_text.width + dialogueGapWidth);
            m_dialogue.height = (int)(m_text.height + dialogueGapHeight);
            m_redPoint.SetActive(false);
        }

        public override CSUIMessageBox Clone()
        {
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform.parent, false);

            CSUIMyCanvassBox chatBox = new CSUIMyCanvassBox(go);
            return chatBox;
        }
    }

}
