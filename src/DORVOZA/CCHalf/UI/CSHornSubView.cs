/*
 * Shows a single horn message with the sender's head icon, name, gender icon and text, and opens
 * the sender's profile when the horn background is tapped. SetMessage hides the view for a null
 * message and otherwise fills it in. The head icon comes either from a local atlas sprite or from
 * an asynchronous download through HeadImgMgr. The done and fail handlers of that download switch
 * between the texture widget and the sprite widget.
 */
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;

namespace DORVOZA.CCHalf.UI
{
    public class CSHornSubView : CSBaseSubView
    {
        #region component
        private UITexture m_tHeadImg;
        private UISprite m_sHeadImg;
        private UILabel m_playerName;
        private UISprite m_genderIcon;
        private UILabel m_content;
        private UIButton m_btnHorn;
        #endregion

        public CSMessage message;

        public CSHornSubView(GameObject go, CSChatSystemView view)
            : base(go, view, true)
        {
            m_tHeadImg = transform.Find("HeadIcon/tHeadIcon").GetComponent<UITexture>();
            m_sHeadImg = transform.Find("HeadIcon/sHeadIcon").GetComponent<UISprite>();
            m_genderIcon = transform.Find("Gender").GetComponent<UISprite>();
            m_playerName = transform.Find("Name").GetComponent<UILabel>();
            m_content = transform.Find("Content").GetComponent<UILabel>();
            m_btnHorn = transform.Find("HornBg").GetComponent<UIButton>();

            EventDelegate.Add(m_btnHorn.onClick, new EventDelegate.Callback(OnHornBtn));
        }

        void OnHornBtn()
        {
            // Raises the OpenPersonInfoView event with the sender of the message stored by
            // SetMessage.
            CSEventDispatcher.TriggerEvent<CSUser>("OpenPersonInfoView", message.FromUser);
        }

        /// <summary>
        /// 设置喇叭信息
        /// </summary>
        /// <param name="msg"></param>
        public virtual void SetMessage(CSMessage msg)
        {
            if (msg == null)
            {
                message = msg;
                SetActive(false); //隐藏喇叭
                return;
            }
            CSUser user = msg.FromUser;
            // A message without a sender is ignored, leaving the previous message and display
            // unchanged.
            if (user == null)
            {
                return;
            }
            message = msg;
            if (user.CheckLocalHead())
            {
                m_sHeadImg.spriteName = user._User.UserBase.Headimg;
                m_sHeadImg.gameObject.SetActive(true);
                m_tHeadImg.gameObject.SetActive(false);
            }
            else
            {
                // Both head widgets stay hidden until one of the download callbacks picks one.
                m_sHeadImg.gameObject.SetActive(false);
                m_tHeadImg.gameObject.SetActive(false);
                HeadImgMgr.Instance.GetSprite(
                    user._User.UserBase.Headimg,
                    OnImageDone,
                    OnImageFail
                );
            }

            m_playerName.text = user._User.UserBase.Name;

            // 设置性别
            if (user._User.UserBase.Sex == 1)
            {
                m_genderIcon.spriteName = "man";
            }
            else
            {
                m_genderIcon.spriteName = "woman";
            }

			m_content.text = message.Text;
            SetActive(true);
        }

        protected virtual void OnImageDone(Sprite pic)
        {
            m_tHeadImg.mainTexture = pic.texture;
            // The UV rectangle is the sprite's pixel rect divided by the texture size; a 64x64
            // sprite at (128,0) in a 256x256 texture gives (0.5, 0, 0.25, 0.25).
            m_tHeadImg.uvRect = new Rect(
                pic.rect.x / pic.texture.width, pic.rect.y / pic.texture.height,
                pic.rect.width / pic.texture.width, pic.rect.height / pic.texture.height
            );
            m_tHeadImg.gameObject.SetActive(true);
            m_sHeadImg.gameObject.SetActive(false);
        }

        protected virtual void OnImageFail(string error)
        {
            // On failure the default head sprite replaces the remote image.
            m_sHeadImg.spriteName = CSUser.GetDefaultHead();
            m_tHeadImg.gameObject.SetActive(false);
            m_sHeadImg.gameObject.SetActive(true);
            SystemLog.Info(error);
        }
    }
}
