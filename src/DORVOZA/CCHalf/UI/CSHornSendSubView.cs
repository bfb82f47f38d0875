/*
 * Runs the horn send panel. The close button hides it, typing refreshes a label showing the
 * characters left, and Send posts the filtered input through the chat controller. If the horn
 * count is zero or less, Send shows a shortage tip and stops. When the controller supplies an
 * asynchronous horn check, the message is sent only if that check succeeds; otherwise it is sent
 * at once. Results and errors reach the user through showTips when it is set.
 */
using System;
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;

namespace DORVOZA.CCHalf.UI
{
    public class CSHornSendSubView : CSBaseSubView
    {
        /// <summary>
        /// Optional sink for user-facing messages; every call site checks it for null first.
        /// </summary>
        public Action<string> showTips;

        private UIButton m_closeBtn;
        private UIButton m_sendBtn;
        private UIInput m_input;
        private UILabel m_wordCount;

        private CSMessage message;

        public CSHornSendSubView(GameObject go, CSChatSystemView view)
            : base(go, view, true)
        {
            m_closeBtn = transform.Find("CloseBtn").GetComponent<UIButton>();
            m_sendBtn = transform.Find("EditZone/SendBtn").GetComponent<UIButton>();
            m_input = transform.Find("EditZone/Input").GetComponent<UIInput>();
            m_wordCount = transform.Find("EditZone/WordCount").GetComponent<UILabel>();

            m_closeBtn.onClick.Add(new EventDelegate(() => SetActive(false)));
            m_sendBtn.onClick.Add(new EventDelegate(Send));
            m_input.onChange.Add(new EventDelegate(RefreshWordCount));

            RefreshWordCount();
        }

        private void Send()
        {
            // The local count is checked first, so no request is made when the player has no
            // horns.
            if (!(Userself.Instance.HornCount > 0))    
            {
                if (showTips != null)
                {
                    showTips("喇叭数量不足！");
                }

                return;
            }

            // Empty input does nothing and leaves the panel open.
            if (m_input.value.Length > 0)  
            {
                string content = m_input.value;
                content = CSChatSystemMgr.Instance.TextFilter(content); 

                if (CSSingleton<CSChatController>.Instance.asyncCheckHronCount != null)
                {
                    CSSingleton<CSChatController>.Instance.asyncCheckHronCount(
                        (ret,erro) =>
                        {
                            if (ret)
                            {
                                CSSingleton<CSChatController>.Instance.SendHornMessage(content, (id, msg) =>
                                {
                                    if (showTips != null)
                                        showTips(msg);
                                });
                            }else
                            {
                                if (!string.IsNullOrEmpty(erro) && showTips != null)
                                {
                                    showTips(erro);
                                }
                            }
                        }
                    );
                }else
                {
                    CSSingleton<CSChatController>.Instance.SendHornMessage(content, (id, msg) =>
                    {
                        if (showTips != null)
                            showTips(msg);
                    });
                }

                // Clearing the field and closing the panel happen as soon as the request is
                // issued, not when its callback runs.
                m_input.value = "";
                SetActive(false);
            }
        }

        private void RefreshWordCount()
        {
            // Shows the characters left under characterLimit, clamped at zero; a limit of 50 with
            // 12 typed shows 38.
            int count = m_input.characterLimit - m_input.value.Length;
            count = count < 0 ? 0 : count;
            m_wordCount.text = string.Format("还可以输入 {0} 字", count);
        }
    }
}
