/*
 * Renders chat messages that carry a shared name card, for both the local user's side and another
 * player's side. UICardMsg wraps the card sub-tree under a given transform. Its SetMessage fills
 * the labels and picks the head image: either a bundled sprite, or an image loaded asynchronously
 * whose done or fail callback later decides which head widget is visible. Its card button hands
 * the stored card ID to the chat controller's onClickCard hook. Both box classes build one
 * UICardMsg from their "Card" child and forward each message to it after the base class has
 * handled it.
 */
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common;
using System;
using UnityEngine;

namespace DORVOZA.CCHalf.UI
{

    /// <summary>
    /// 赠送名片消息
    /// </summary>
    public class UICardMsg
    {
        protected UILabel cardName;
        protected UILabel cardId;
        protected UILabel cardSignature;
        /// <summary>
        /// Only one of cardHeadTexture and cardHeadSprite is meant to be visible at a time;
        /// SetMessage and the two image callbacks toggle them.
        /// </summary>
        protected UITexture cardHeadTexture;
        protected UISprite cardHeadSprite;
        protected UIButton cardBtn;

        /// <summary>
        /// Card ID of the last message shown, kept so the button click handler can report it after
        /// SetMessage returns.
        /// </summary>
        protected string tmpCardId;


        /// <summary>
        /// Expects Name, Id, Signature, HeadBg/tHeadIcon, HeadBg/sHeadIcon and Button children; if
        /// one is missing, Find returns null and the chained GetComponent call throws.
        /// </summary>
        public UICardMsg(Transform transform)
        {
            cardName = transform.Find("Name").GetComponent<UILabel>();
            cardId = transform.Find("Id").GetComponent<UILabel>();
            cardSignature = transform.Find("Signature").GetComponent<UILabel>();
            cardHeadTexture = transform.Find("HeadBg/tHeadIcon").GetComponent<UITexture>();
            cardHeadSprite = transform.Find("HeadBg/sHeadIcon").GetComponent<UISprite>();

            cardBtn = transform.Find("Button").GetComponent<UIButton>();

            EventDelegate.Add(cardBtn.onClick, CardAction);

        }


        public void SetMessage(CSCardMessage cardMsg)
        {
            tmpCardId = cardMsg.cardId;
            cardName.text = cardMsg.cardName;
            cardId.text = "ID:" + cardMsg.cardId;
            cardSignature.text = "收到的花: " + cardMsg.cardSignature;

            // Local heads are sprite names and show at once; any other icon is loaded remotely
            // through HeadImgMgr.
            if (CSUser.IsLocalHead(cardMsg.cardIcon))
            {
                cardHeadSprite.spriteName = cardMsg.cardIcon;
                cardHeadSprite.gameObject.SetActive(true);
                cardHeadTexture.gameObject.SetActive(false);
            }
            else
            {
                // Both head widgets stay hidden until the loader calls OnCardImageDone or
                // OnCardImageFail, so the previous message's head is not shown meanwhile.
                cardHeadSprite.gameObject.SetActive(false);
                cardHeadTexture.gameObject.SetActive(false);
                HeadImgMgr.Instance.GetSprite(cardMsg.cardIcon, OnCardImageDone, OnCardImageFail);
            }
        }

        /// <summary>
        /// 点击名片按钮
        /// </summary>
        void CardAction()
        {
            // The controller hook is optional; with nothing registered the click does nothing.
            if (CSSingleton<CSChatController>.Instance.onClickCard != null)
            {
                CSSingleton<CSChatController>.Instance.onClickCard(tmpCardId);
            }
        }


        protected void OnCardImageDone(Sprite pic)
        {
            cardHeadTexture.mainTexture = pic.texture;
            // Converts the sprite's pixel rect into normalized UVs so the texture widget shows
            // only that sprite's region of its texture. For example, a 128x128 sprite at (64, 0)
            // on a 256x256 texture gives the rect (0.25, 0, 0.5, 0.5).
            cardHeadTexture.uvRect = new Rect(pic.rect.x / (float)pic.texture.width, pic.rect.y / (float)pic.texture.height, pic.rect.width / (float)pic.texture.width, pic.rect.height / (float)pic.texture.height);
            
            cardHeadTexture.gameObject.SetActive(true);
            cardHeadSprite.gameObject.SetActive(false);
        }

        protected void OnCardImageFail(string error)
        {
            // On a failed load, fall back to the default head sprite and log the error text.
            cardHeadSprite.spriteName = CSUser.GetDefaultHead();
            cardHeadTexture.gameObject.SetActive(false);
            cardHeadSprite.gameObject.SetActive(true);

			SystemLog.Info(error);
        }
    }


    /// <summary>
    /// 名片消息盒子 Me
    /// </summary>
    public class CSUIMyCardMsgBox : CSUIMessageBox
    {
        /// <summary>
        /// Button on the Card node itself, used only for resending; it stays disabled until
        /// ShowRedPoint marks the send as failed.
        /// </summary>
        protected UIButton m_dlgBtn;

        protected UICardMsg card;

        public CSUIMyCardMsgBox(GameObject go)
            : base(go)
        {
            type = UIMessageBoxType.MyCard;

            Transform trans = transform.Find("Card");
            card = new UICardMsg(trans);

            m_dlgBtn = trans.GetComponent<UIButton>();

            EventDelegate.Add(m_dlgBtn.onClick, OnDlgBtn);

            m_redPoint.SetActive(false);
            m_dlgBtn.enabled = false;
        }

        public override void SetMessage(CSMessage msg)
        {
            base.SetMessage(msg);

            CSCardMessage cardMsg = msg as CSCardMessage;
            card.SetMessage(cardMsg);

            // Hidden again after the base class has processed the message, so a newly filled box
            // shows no failure marker until ShowRedPoint is called.
            m_redPoint.SetActive(false);
        }

        void OnDlgBtn()
        {
            //重发消息
            if (message.state == CSMessageState.Fail)
            {
                // Only a failed message is resent. The marker is then cleared and the button
                // disabled, so repeated clicks don't send it again until ShowRedPoint re-enables
                // it.
                CSSingleton<CSChatController>.Instance.SendMessage(message);
                m_redPoint.SetActive(false);
                m_dlgBtn.enabled = false;
            }
        }

        public override void ShowRedPoint()
        {
            m_redPoint.SetActive(true);
            m_dlgBtn.enabled = true;
        }


        public override CSUIMessageBox Clone()
        {
            // Copies the GameObject under the same parent, keeping its local layout because
            // worldPositionStays is false. The copy is wrapped in a new instance whose constructor
            // re-finds the components and resets the red point and the resend button.
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform.parent, false);
            CSUIMyCardMsgBox chatBox = new CSUIMyCardMsgBox(go);
            return chatBox;
        }
    }



    /// <summary>
    /// 名片消息盒子 Other
    /// </summary>
    public class CSUIOtherCardMsgBox : CSUIMessageBox
    {

        private UILabel m_playerName;
        private UILabel m_address;
        private UISprite m_sex;
        private Action<CSUser> callback;
        private UICardMsg card;

        public CSUIOtherCardMsgBox(GameObject go, Action<CSUser> callback)
            : base(go)
        {
            type = UIMessageBoxType.OtherCard;
            m_playerName = transform.Find("Name").GetComponent<UILabel>();
            m_sex = transform.Find("Sex").GetComponent<UISprite>();
            m_address = transform.Find("AreaBg/Area").GetComponent<UILabel>();
            m_redPoint.SetActive(false);
            this.callback = callback;

            // Both head widgets report clicks with the message sender to the callback given at
            // construction; Add appends to the buttons' existing onClick lists.
            EventDelegate.Add(m_sHeadImg.GetComponent<UIButton>().onClick, OnHeadClick);
            EventDelegate.Add(m_tHeadImg.GetComponent<UIButton>().onClick, OnHeadClick);

            card = new UICardMsg(transform.Find("Card"));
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

            card.SetMessage(msg as CSCardMessage);
        }

        public override CSUIMessageBox Clone()
        {
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform.parent, false);
            // The clone reuses the same head-click callback.
            CSUIOtherCardMsgBox chatBox = new CSUIOtherCardMsgBox(go, callback);
            return chatBox;
        }

        /// <summary>
        /// 点击头像
        /// </summary>
        private void OnHeadClick()
        {
            if (callback != null) callback(message.FromUser);
        }
    }
}
