/*
 * Base chat-bubble view wrapped around a prefab instance. The constructor looks up the head icon
 * widgets and the red dot, and gives the shared face atlas to the CSWord text component when the
 * prefab has one. SetMessage stores the message and shows the sender's head, either from a local
 * sprite or from an asynchronous HeadImgMgr download. Clone copies the GameObject under the same
 * parent and wraps the copy in a fresh box. ReSize and Reset are empty virtual hooks, and many
 * other members are virtual so bubble variants can override them.
 */
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Util;
using DORVOZA.CCHalf.Model;

namespace DORVOZA.CCHalf.UI
{
    public class CSUIMessageBox : CSFactoryInterface<CSUIMessageBox>
    {
        public GameObject gameObject;
        public Transform transform;

        protected bool isActive;

        #region base ui
        protected UITexture m_tHeadImg;
        protected UISprite m_sHeadImg;
        protected CSText m_text;
        protected GameObject m_redPoint;
        #endregion

        /// <summary>
        /// 气泡类型
        /// </summary>
        private UIMessageBoxType _type;
        /// <summary>
        /// Plain virtual accessor over _type, so a subclass can override it to react when the type
        /// changes.
        /// </summary>
        public virtual UIMessageBoxType type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// 气泡内容
        /// </summary>
        private CSMessage _message;
        protected CSMessage message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        public float dialogueGapWidth = 42;
        public float dialogueGapHeight = 30;

        public CSUIMessageBox(GameObject go)
        {
            // With a null GameObject no widgets are looked up and all UI fields stay null.
            if (go != null)
            {
                gameObject = go;
                transform = go.transform;

                m_tHeadImg = transform.Find("HeadBg/tHeadIcon").GetComponent<UITexture>();
                m_sHeadImg = transform.Find("HeadBg/sHeadIcon").GetComponent<UISprite>();

                //添加红点
                m_redPoint = transform.Find("RedPoint").gameObject;
    
                var wordTr = transform.Find("CSWord");
                // The text component is optional; prefabs without a CSWord child leave m_text
                // null.
                if (wordTr != null)
                {
                    m_text = wordTr.GetComponent<CSText>();
                    // CSFaceModel must be initialised before any bubble is built, or the text gets
                    // a null face atlas.
                    m_text.faceAtlas = CSFaceModel.Instance.atlas;
                }
            }
        }

        /// <summary>
        /// 设置聊天内容
        /// </summary>
        /// <param name="msg"></param>
        public virtual void SetMessage(CSMessage msg)
        {
            // message is stored before the sender check, so a message without a sender is kept but
            // the head icon is left as it was.
            message = msg;
            CSUser msgUser = msg.FromUser;
            if (msgUser == null)
            {
                return;
            }

            if (msgUser.CheckLocalHead())
            {
                m_sHeadImg.spriteName = msgUser._User.UserBase.Headimg;
                m_sHeadImg.gameObject.SetActive(true);
                m_tHeadImg.gameObject.SetActive(false);
            }
            else
            {
                m_sHeadImg.gameObject.SetActive(false);
                m_tHeadImg.gameObject.SetActive(false);
                HeadImgMgr.Instance.GetSprite(
                    msgUser._User.UserBase.Headimg,
                    OnImageDone,
                    OnImageFail
                );
            }
        }

        /// <summary>
        /// 显示红点表示有未读消息
        /// </summary>
        public virtual void ShowRedPoint()
        {
            m_redPoint.SetActive(true);
        }

        protected virtual void ReSize()
        {

        }

        protected virtual void OnImageDone(Sprite pic)
        {
            m_tHeadImg.mainTexture = pic.texture;
            // UVs are the sprite's pixel rect over the texture size; a 32x32 sprite at (0,32) in a
            // 128x128 texture gives (0, 0.25, 0.25, 0.25).
            m_tHeadImg.uvRect = new Rect(
                pic.rect.x / pic.texture.width, pic.rect.y / pic.texture.height,
                pic.rect.width / pic.texture.width, pic.rect.height / pic.texture.height
            );
            m_tHeadImg.gameObject.SetActive(true);
            m_sHeadImg.gameObject.SetActive(false);
        }

        protected virtual void OnImageFail(string error)
        {
            m_sHeadImg.spriteName = CSUser.GetDefaultHead();
            m_tHeadImg.gameObject.SetActive(false);
            m_sHeadImg.gameObject.SetActive(true);
            SystemLog.Info(error);
        }

        public virtual CSUIMessageBox Clone()
        {
            // The copy keeps the original's parent and local transform values, and the new wrapper
            // does its own widget lookups and receives the shared face atlas.
            GameObject messageBox = GameObject.Instantiate(gameObject) as GameObject;
            messageBox.transform.SetParent(transform.parent, false);
            return new CSUIMessageBox(messageBox);
        }

        public virtual void Reset()
        {

        }

        public void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }
    }
}
