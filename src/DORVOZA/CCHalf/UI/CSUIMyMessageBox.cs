/*
 * Holds the local user's text and voice chat bubbles. Both set their content in SetMessage after
 * the base class, then call ReSize to fit the bubble sprite around the base text label. When the
 * message state is Fail, a click on the bubble resends it through the chat controller. The text
 * box only accepts that click after ShowRedPoint has enabled the button; the voice box otherwise
 * plays the clip and animates its icon for the clip's duration.
 */
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common;
using UnityEngine;

namespace DORVOZA.CCHalf.UI
{
    /// <summary>
    /// 文本消息盒子 Me
    /// </summary>
    public class CSUIMyMessageBox : CSUIMessageBox
    {

        private UISprite m_dialogue;    // 聊天框

        private UIButton m_dlgBtn;

        private UILabel m_content;

        public CSUIMyMessageBox(GameObject go)
            : base(go)
        {
            type = UIMessageBoxType.MyText;
            m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
            m_dlgBtn = m_dialogue.GetComponent<UIButton>();
            m_content = transform.Find("CSWord/Word").GetComponent<UILabel>();

            // Same button as m_dlgBtn; it is disabled just below, so taps do nothing until
            // ShowRedPoint flags a failed send.
            EventDelegate.Add(m_dialogue.GetComponent<UIButton>().onClick, OnDlgBtn);

            m_redPoint.SetActive(false);
            m_dlgBtn.enabled = false;

        }

        public override void SetMessage(CSMessage msg)
        {
            base.SetMessage(msg);
            m_text.text = msg.Text;
            ReSize();
        }

        void OnDlgBtn()
        {
            //重发消息
            if (message.state == CSMessageState.Fail)
            {
                // After resending, the marker is hidden and the button disabled again, so repeated
                // taps don't trigger duplicate sends.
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

        /// <summary>
        /// 重新调整聊天框及尖角的位置
        /// </summary>
        protected override void ReSize()
        {
            // Bubble size is the label size plus the base gaps, truncated to int. The red point is
            // hidden on every resize, so ShowRedPoint must be called after SetMessage for it to
            // stay visible.
            m_dialogue.width = (int)(m_text.width + dialogueGapWidth);
            m_dialogue.height = (int)(m_text.height + dialogueGapHeight);
            m_redPoint.SetActive(false);
        }

        public override CSUIMessageBox Clone()
        {
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform.parent, false);
            CSUIMyMessageBox chatBox = new CSUIMyMessageBox(go);
            return chatBox;
        }
    }
 

    /// <summary>
    /// 语音消息盒子 Me
    /// </summary>
    public class CSUIMyVoiceMsgBox : CSUIMessageBox
    {
        /// <summary>
        /// Gap and minimum sizes for the voice bubble, in widget units; the gaps chosen in
        /// SetMessage depend on whether the clip has transcribed text.
        /// </summary>
        private const float m_nonTransWidth = 100;
        private const float m_nonTransHeight = 33;
        private const float m_transWidth = 46;
        private const float m_transHeight = 100;
        private const float m_minDialogueWidth = 100;
        private UISprite m_dialogue;    // 聊天框
        /// <summary>
        /// Voice data of the current message, set only when the message is a CSAudioMessage; the
        /// click handler uses it later to play the clip.
        /// </summary>
        private Voice m_voice;
        private UILabel m_voiceLength;  // 声音文件的播放时长
        private UISpriteAnimation m_voiceAni;   // 发送语音的音频时，播放的图片数组

        /// <summary>
        /// 构造函数，则找到正常显示语音消息的相关组件
        /// </summary>
        /// <param name="go">消息的游戏对象</param>
        public CSUIMyVoiceMsgBox(GameObject go)
            : base(go)
        {
            type = UIMessageBoxType.MyVoice;
            m_dialogue = transform.Find("WordBg").GetComponent<UISprite>();
            m_voiceLength = transform.Find("WordBg/Label").GetComponent<UILabel>();
            m_voiceAni = transform.Find("WordBg/VoiceIcon").GetComponent<UISpriteAnimation>();
            // Unlike the text box, the bubble button stays enabled here, because clicks also play
            // the voice.
            m_redPoint.SetActive(false);

            // 给消息盒子加点击事件
            EventDelegate.Add(m_dialogue.GetComponent<UIButton>().onClick, OnDialogueBtnClick);
        }

        /// <summary>
        /// 发送和接受语音盒子共用的设置消息的方法
        /// </summary>
        /// <param name="msg"></param>
        public override void SetMessage(CSMessage msg)
        {
            base.SetMessage(msg);
            CSAudioMessage audio = msg as CSAudioMessage;
            if (audio != null)
            {
                m_voice = audio.Audio;
                m_text.text = m_voice.text;
                m_voiceLength.text = m_voice.duration.ToString();
                // With no transcript, the height gap is 33 and the width gap 100; with a
                // transcript, the height gap becomes 100 and the width gap 46.
                if (string.IsNullOrEmpty(m_text.text))
                {
                    dialogueGapHeight = m_nonTransHeight;
                    dialogueGapWidth = 100f;
                }
                else
                {
                    dialogueGapHeight = 100f;
                    dialogueGapWidth = m_transWidth;
                }
                ReSize();
            }
        }

        /// <summary>
        /// 重新调整聊天框及尖角的位置
        /// </summary>
        protected override void ReSize()
        {
            m_dialogue.width = (int)(m_text.width + dialogueGapWidth);
            // Clamp to the minimum width so a short transcript doesn't shrink the bubble: a label
            // width of 30 plus a gap of 46 gives 76, which is raised to 100.
            if (m_dialogue.width < m_minDialogueWidth) m_dialogue.width = (int)m_minDialogueWidth;
            m_dialogue.height = (int)(m_text.height + dialogueGapHeight);
            m_redPoint.SetActive(false);
        }

        /// <summary>
        /// 点击聊天框
        /// 发送状态失败，点击重新发送；否则进行播放声音的操作
        /// </summary>
        void OnDialogueBtnClick()
        {
            //重发消息
            if (message.state == CSMessageState.Fail)
            {
                CSSingleton<CSChatController>.Instance.SendMessage(message);
                m_redPoint.SetActive(false);
            }
            else
            {
                // The animation starts with playback, and StopSpriteAnimation is queued on the
                // main thread with the same duration passed to the audio player, so the icon stops
                // when the clip ends.
                PlaySpriteAnimation();
                CSSingleton<CSAudioController>.Instance.Play(m_voice.vcode, m_voice.duration);
                // 播放声音时，在开始图片播放，在计时器计时完，就停止图片播放
                ThreadManager.ExecuteOnMainThread(StopSpriteAnimation, m_voice.duration);
            }
        }

        /// <summary>
        /// 随着图片的bk的播放帧率的改变，m_voiceAni的图片播放
        /// 
        /// </summary>
        void PlaySpriteAnimation()
        {
            // A non-zero frame rate makes the sprite animation advance; StopSpriteAnimation sets
            // it back to 0.
            m_voiceAni.framesPerSecond = 4;
        }

        /// <summary>
        /// 停止图片播放
        /// </summary>
        void StopSpriteAnimation()
        {
            // The stop runs later, so the component may have been destroyed by then; Unity's
            // overloaded null check also treats a destroyed component as null.
            if (m_voiceAni != null)
            {
                // Reset returns the animation to its first frame before the frame rate is zeroed.
                m_voiceAni.Reset();
                m_voiceAni.framesPerSecond = 0;
            }
        }


        /// <summary>
        /// 克隆消息
        /// </summary>
        /// <returns></returns>
        public override CSUIMessageBox Clone()
        {
            GameObject go = GameObject.Instantiate(gameObject);
            go.transform.SetParent(transform.parent, false);
            CSUIMyVoiceMsgBox chatBox = new CSUIMyVoiceMsgBox(go);
            return chatBox;
        }
    }
}
