/*
 * Shows another player's voice message. The constructor finds the name, sex, area, bubble, length
 * label and voice icon under the box's transform, and wires the head and bubble clicks. SetMessage
 * fills these from an audio message and picks bubble padding by whether transcribed text exists;
 * ReSize then fits the bubble around the text. Clicking the bubble clears the unread dot, plays
 * the clip and starts the icon animation. Clicking either head image passes the sender to the
 * callback.
 */
using System;
using UnityEngine;

namespace DORVOZA.CCHalf.UI
{
    public class CSUIOtherVoiceMsgBox : CSUIMessageBox
    {
        /// <summary>
        /// These are the padding sizes added around the text when the voice has no transcribed
        /// text; the trans values apply when text is present.
        /// </summary>
        private const float m_nonTransWidth = 100;
        private const float m_nonTransHeight = 33f;
        private const float m_transWidth = 46f;
        private const float m_transHeight = 100;
        private const float m_minDialogueWidth = 100;

        private UILabel m_playerName = null;
        private UILabel m_address = null;
        private UISprite m_sex = null;
        private UISprite m_dialogue = null;
        private Model.Voice m_voice = null;
        private UILabel m_voiceLength = null;
        private UISpriteAnimation m_voiceAni = null;
        /// <summary>
        /// Receives the sender of the shown message when either head image is clicked; it may be
        /// null.
        /// </summary>
        private Action<Model.CSUser> callback = null;

        /// <summary>
        /// 构造方法初始化语音消息组件  别人
        /// </summary>
        public CSUIOtherVoiceMsgBox(GameObject go, Action<Model.CSUser> callback)
            : base(go)
        {
            type = UIMessageBoxType.OtherVoice;
            m_playerName = transform.Find("Name").GetComponent<UILabel>();
            m_sex = transform.Find("Sex").GetComponent<UISprite>();
            m_address = transform.Find("AreaBg/Area").GetComponent<UILabel>();
            m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
            m_voiceLength = transform.Find("WordBg/Label").GetComponent<UILabel>();
            m_voiceAni = transform.Find("WordBg/VoiceIcon").GetComponent<UISpriteAnimation>();
            this.callback = callback;

            EventDelegate.Add(m_sHeadImg.GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnHeadClick));
            EventDelegate.Add(m_tHeadImg.GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnHeadClick));
            EventDelegate.Add(m_dialogue.GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnDialogueBtnClick));
        }

        /// <summary>
        /// 设置其它玩家的语音长度  内容
        /// </summary>
        public override void SetMessage(Model.CSMessage msg)
        {
            base.SetMessage(msg);
            // Only audio messages fill the voice fields; any other message gets just the base
            // setup.
            if (msg is Model.CSAudioMessage)
            {
                Model.CSUser u = msg.FromUser;
                m_playerName.text = u._User.UserBase.Name;
                m_address.text = u._User.UserBase.Addr;

                // Sex values 1 and 2 choose the man and woman sprites; any other value leaves the
                // sprite as it was.
                if (u._User.UserBase.Sex == 1)
                {
                    m_sex.spriteName = "man";
                }
                else if (u._User.UserBase.Sex == 2)
                {
                    m_sex.spriteName = "woman";
                }

                m_voice = ((Model.CSAudioMessage)msg).Audio;
                // The red dot stays visible until the voice has been marked as listened.
                m_redPoint.SetActive(!m_voice.islisten);
                m_text.text = m_voice.text;
                m_voiceLength.text = m_voice.duration.ToString();
                if (String.IsNullOrEmpty(m_text.text))
                {
                    dialogueGapHeight = m_nonTransHeight;
                    dialogueGapWidth = m_nonTransWidth;
                }
                else
                {
                    dialogueGapHeight = m_transHeight;
                    dialogueGapWidth = m_transWidth;
                }
                ReSize();
            }
        }

        protected override void ReSize()
        {
            // Example: text 40 wide and 20 high with a transcription gives 40+46=86, which is
            // raised to the 100 minimum, and a height of 20+100=120.
            m_dialogue.width = (int)(m_text.width + dialogueGapWidth);
            if (m_dialogue.width < m_minDialogueWidth)
                m_dialogue.width = (int)m_minDialogueWidth;
            m_dialogue.height = (int)(m_text.height + dialogueGapHeight);
        }

        /// <summary>
        /// 点击语音消息  方法  播放消息语音
        /// </summary>
        private void OnDialogueBtnClick()
        {
            m_redPoint.gameObject.SetActive(false);
            PlaySpriteAnimation();
            Controller.CSAudioController.Instance.Play(m_voice.vcode, m_voice.duration, null);
            Common.ThreadManager.ExecuteOnMainThread(StopSpriteAnimation, m_voice.duration);
            // Marks the voice as heard, so a later SetMessage with the same voice hides the red
            // dot.
            m_voice.islisten = true;
        }

        private void PlaySpriteAnimation()
        {
            // A non-zero frame rate runs the icon animation; StopSpriteAnimation resets it and
            // sets the rate back to 0.
            m_voiceAni.framesPerSecond = 4;
        }

        private void StopSpriteAnimation()
        {
            if (m_voiceAni != null)
            {
                m_voiceAni.Reset();
                m_voiceAni.framesPerSecond = 0;
            }
        }
        public override CSUIMessageBox Clone()
        {
            // Copies the scene object under the same parent and wraps it in a new box with the
            // same callback, which reruns all lookups and click wiring.
            GameObject go = GameObject.Instantiate(gameObject) as GameObject;
            go.transform.SetParent(transform.parent, false);
            return new CSUIOtherVoiceMsgBox(go, callback);
        }

        private void OnHeadClick()
        {
            if (callback != null)
                callback(message.FromUser);
        }
    }
}
