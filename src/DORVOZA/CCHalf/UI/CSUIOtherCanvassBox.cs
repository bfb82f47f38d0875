/*
 * Shows another player's painting-share message with their name, area and sex icon beside a bubble
 * holding the message text and a fixed view prompt. Clicking the head image hands the sender to
 * the callback given at construction. Clicking the bubble passes the sender's Uuid to the chat
 * controller's onClickCanvass hook. Clone passes the same callback to the copy.
 */
using System;
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common;
using UnityEngine;

namespace DORVOZA.CCHalf.UI
{
    /// <summary>
    /// 晒画的消息盒子 Other
    /// </summary>
    public class CSUIOtherCanvassBox: CSUIMessageBox
    {
        
        private UILabel m_playerName;
        private UILabel m_address;
        private UISprite m_sex;
        private UISprite m_dialogue;
        private UIButton m_dlgBtn;

        private Action<CSUser> callback;

        private UILabel m_content;

        public CSUIOtherCanvassBox(GameObject go, Action<CSUser> callback)
            : base(go)
        {
            type = UIMessageBoxType.OtherCanvass;
            m_playerName = transform.Find("Name").GetComponent<UILabel>();
            m_sex = transform.Find("Sex").GetComponent<UISprite>();
            m_address = transform.Find("AreaBg/Area").GetComponent<UILabel>();
            m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
            m_dlgBtn = m_dialogue.GetComponent<UIButton>();
            m_redPoint.SetActive(false);
            m_content = transform.Find("CSWord/Word").GetComponent<UILabel>();
            this.callback = callback;

            // Set clears each head button's onClick list before adding, so only this handler runs,
            // including on a cloned GameObject.
            EventDelegate.Set(m_sHeadImg.GetComponent<UIButton>().onClick, OnHeadClick);
            EventDelegate.Set(m_tHeadImg.GetComponent<UIButton>().onClick, OnHeadClick);
            EventDelegate.Add(m_dlgBtn.onClick, OnOtherDlgBtn);

        }

        public override void SetMessage(CSMessage msg)
        {
            base.SetMessage(msg);
            CSUser user = msg.FromUser;
            m_playerName.text = user._User.UserBase.Name;
            m_address.text = user._User.UserBase.Addr;
            // Sex 1 selects the man icon; any other value selects the woman icon.
            if (user._User.UserBase.Sex == 1)
            {
                m_sex.spriteName = "man";
            }
            else
            {
                m_sex.spriteName = "woman";
            }
            // ReSize must follow, since the bubble is sized from the label after the new text is
            // applied.
            m_text.text = msg.Text + " 立即查看";
            ReSize();
        }

        protected override void ReSize()
        {
            // Unlike the local-side boxes, this ReSize does not touch the red point, which stays
            // hidden from the constructor.
            m_dialogue.width = (int)(m_text.width + dialogueGapWidth);
            m_dialogue.height = (int)(m_text.height + dialogueGapHeight);

        }

        public override CSUIMessageBox Clone()
        {
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform.parent, false);
            CSUIOtherCanvassBox chatBox = new CSUIOtherCanvassBox(go, callback);
            return chatBox;
        }

        /// <summary>
        /// 点击头像
        /// </summary>
        private void OnHeadClick()
        {
            if (callback != null) callback(message.FromUser);
        }


        void OnOtherDlgBtn()
        {
            // The hook is optional; without one the tap does nothing.
            if (CSSingleton<CSChatController>.Instance.onClickCanvass != null)
            {
                CSSingleton<CSChatController>.Instance.onClickCanvass(message.FromUser._User.UserBase.Uuid);
            }
        }

    }
}
