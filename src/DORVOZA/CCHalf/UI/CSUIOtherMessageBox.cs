/*
 * Shows another player's text message: SetMessage fills the sender's name, area and sex icon,
 * places the message text in the base label and sizes the bubble sprite to it. Head clicks go to
 * the callback given at construction, which Clone passes on to the copy; the bubble itself has no
 * click handler here.
 */
using System;
using DORVOZA.CCHalf.Model;
using UnityEngine;

namespace DORVOZA.CCHalf.UI
{
    /// <summary>
    /// 文本消息盒子 Other
    /// </summary>
    public class CSUIOtherMessageBox : CSUIMessageBox
    {
        
        private UILabel m_playerName;
        private UILabel m_address;
        private UISprite m_sex;
        private UISprite m_dialogue;    // 聊天框

        private Action<CSUser> callback;

        private UILabel m_content;

        public CSUIOtherMessageBox(GameObject go, Action<CSUser> callback)
            : base(go)
        {
            type = UIMessageBoxType.OtherText;
            m_playerName = transform.Find("Name").GetComponent<UILabel>();
            m_sex = transform.Find("Sex").GetComponent<UISprite>();
            m_address = transform.Find("AreaBg/Area").GetComponent<UILabel>();
            m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
            m_redPoint.SetActive(false);
            m_content = transform.Find("CSWord/Word").GetComponent<UILabel>();
            this.callback = callback;

            // Set replaces any existing onClick entries, so each head button calls only
            // OnHeadClick.
            EventDelegate.Set(m_sHeadImg.GetComponent<UIButton>().onClick, OnHeadClick);
            EventDelegate.Set(m_tHeadImg.GetComponent<UIButton>().onClick, OnHeadClick);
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
            } else {
                m_sex.spriteName = "woman";
            }
            // ReSize has to follow, since the bubble size is derived from the label's size after
            // the new text is applied.
            m_text.text = msg.Text;
            ReSize();
        }
    
        /// <summary>
        /// 重新调整聊天框及尖角的位置
        /// </summary>
        protected override void ReSize()
        {
            m_dialogue.width = (int)(m_text.width + dialogueGapWidth);
            m_dialogue.height = (int)(m_text.height + dialogueGapHeight);

        }

        public override CSUIMessageBox Clone()
        {
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform.parent, false);
            CSUIOtherMessageBox chatBox = new CSUIOtherMessageBox(go, callback);
            return chatBox;
        }

        /// <summary>
        /// 点击头像
        /// </summary>
        private void OnHeadClick()
        {
            // Passes the sender of the current message; nothing happens if the box was built with
            // a null callback.
            if (callback != null) callback(message.FromUser);
        }
    }
}
