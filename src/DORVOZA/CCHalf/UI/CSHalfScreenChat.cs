/*
 * Drives the half-screen chat UI. CSChatSystemMgr is a lazy singleton: Init stores a view template
 * and hooks login and the per-frame loop, and on login success it instantiates the template into a
 * CSChatSystemView and then forwards Update and LateUpdate to it. CSBaseSubView gives sub-panels
 * an activation protocol in which leaving the active state runs close handling and event removal
 * and entering it runs open handling and event registration. CSBottomInputSubView is the input
 * bar: it sends text, faces and recorded voice through CSChatController, with a five-second send
 * cooldown, a five-second recording cap and channel and permission checks.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common.Login;
using DORVOZA.CCHalf.Controller;
using DORVOZA.Common;
using DORVOZA.CCHalf.Model;

namespace DORVOZA.CCHalf.UI
{
    public class CSBaseSubView
    {
        protected GameObject gameObject;
        protected Transform transform;
        protected CSChatSystemView view;

        protected bool isActive = false;

        /// <summary>
        /// With a null go, nothing is assigned, Init isn't called and the view stays inactive.
        /// </summary>
        public CSBaseSubView(GameObject go, CSChatSystemView view, bool isActive = true)
        {
            if (go != null)
            {
                gameObject = go;
                transform = go.transform;
                this.view = view;
                // Init runs from the base constructor before the derived constructor body, so it
                // can rely only on derived field initializers, not on derived constructor code.
                Init();

                // Construction sets visibility but doesn't call DoHandle, so a view created active
                // gets no open handling or event registration until it is toggled.
                gameObject.SetActive(isActive);
                this.isActive = isActive;
            }
        }

        public virtual void Init()
        {
        }
        public virtual void HandleAfterOpenView()
        {
        }
        public virtual void HandleBeforeCloseView()
        {
        }
        public virtual void RegisteredEvent()
        {
        }
        public virtual void CancelEvent()
        {
        }
        public virtual void Update()
        {
        }
        public virtual void LateUpdate()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public void SetActive(bool isActive)
        {
            // Only a real change acts. Close handling runs while the old state is still set, and
            // open handling runs after the flag changes. Going from true to false calls
            // HandleBeforeCloseView and CancelEvent only.
            if (isActive != this.isActive)
            {
                CancelHandle();
                gameObject.SetActive(isActive);
                this.isActive = isActive;
                DoHandle();
            }
        }

        public void DoHandle()
        {
            if (isActive)
            {
                // Open handling runs before event registration.
                HandleAfterOpenView();
                RegisteredEvent();
            }
        }

        public void CancelHandle()
        {
            if (isActive)
            {
                HandleBeforeCloseView();
                CancelEvent();
            }
        }

        public bool GetActive()
        {
            return isActive;
        }
    }

    public class CSBottomInputSubView:CSBaseSubView 
    {
        /// <summary>
        /// \p{Cs} matches UTF-16 surrogate code units, so characters outside the basic plane, such
        /// as many emoji, are stripped from typed text.
        /// </summary>
        private static System.Text.RegularExpressions.Regex specialRegex = new Regex("\\p{Cs}");
        /// <summary>
        /// Cooldown in seconds after a text, face or voice send.
        /// </summary>
        private const float CD = 5f;
        /// <summary>
        /// Recording cap in seconds: at this point Update releases the recording and the volume bar
        /// reaches full width.
        /// </summary>
        private const float RECORD_TIME = 5f;
        // 输入框
        private UIInput inputField;
        // 表情面板
        private CSFaceShowBox faceView;
        // 声音输入按钮
        private UIButton voiceInpBtn;
        // 键盘输入按钮
        private UIButton keyboardBtn;
        // 按住开始录音按钮
        private UIButton voiceBtn;

        // 声音图标
        private GameObject voiceIcon;
        // 声音音量条
        private UISprite voiceLine;
        // 声音音量条默认最大长度
        private int maxLengthOfVoiceLine;

        public CSBottomInputSubView(GameObject go, CSChatSystemView view) : base(go, view, true)
        {

        }

        // 录音开始计时间(用于计算录音时间)
        private float startRecordTime = 0f;

        // 录音状态
        private enum RecordState
        {
            Dull,
            Recording,
            Canceled
        }
        /// <summary>
        /// Recording from a press until release, cancel by drag or the time cap; Dull otherwise.
        /// </summary>
        private RecordState recordState = RecordState.Dull;
        /// <summary>
        /// Vertical drag accumulated during the current recording.
        /// </summary>
        private float yDelta = 0;

        public override void Init()
        {
            inputField = transform.Find("BottomInput/ChatInput").GetComponent<UIInput>();
            faceView = new CSFaceShowBox(transform.Find("FaceSelect").gameObject);
            voiceBtn = transform.Find("BottomInput/VoiceBtn").GetComponent<UIButton>();
            voiceBtn.onClick.Add(new EventDelegate(OnVoiceBtnClick));
            transform.Find("BottomInput/SendBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(OnSendBtnClick));
            transform.Find("BottomInput/FaceBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(OnFaceBtnClick));
            voiceInpBtn = transform.Find("BottomInput/VoiceInputBtn").GetComponent<UIButton>();
            keyboardBtn = transform.Find("BottomInput/KeyboardBtn").GetComponent<UIButton>();
            keyboardBtn.onClick.Add(new EventDelegate(OnKeyboardBtnClick));
            // The voice input button gets press and release through a trigger and drag through a
            // listener: release ends the recording, and enough drag cancels it.
            UIEventTrigger btnEventTrigger = voiceInpBtn.gameObject.AddComponent<UIEventTrigger>();
            btnEventTrigger.onPress.Add(new EventDelegate(OnVoiceInpBtnPress));
            btnEventTrigger.onRelease.Add(new EventDelegate(OnVoiceBtnRelease));
            UIEventListener btnListener = voiceInpBtn.gameObject.AddComponent<UIEventListener>();
            btnListener.onDrag += OnVoiceInpBtnDrag;
            voiceIcon = transform.Find("VoiciIcon").gameObject;
            voiceLine = transform.Find("VoiciIcon/VoiceLine").GetComponent<UISprite>();
            // Sending is allowed from the start; SendCD closes it and Update reopens it.
            canSend = true;
        }
        private bool CheckCanSend()
        {
            // A channel without an id can't be used, and the tip depends on whether it is the Gang
            // channel.
            if (CSSingleton<CSChatManager>.Instance.CurrentChannel.IsNull())
            {
                if (CSSingleton<CSChatManager>.Instance.CurrentChannel.ChannelType == Common.ChannelType.Gang)
                    view.ShowTip("尚未加入家族");
                else
                    view.ShowTip("尚未加入该频道");
                return false;
            }
            if (!canSend)
            {
                // Whole seconds left: with the last send at 10.0 and Time.time 12.3, CeilToInt(5 +
                // 10 - 12.3) = 3. There is no early return here; the world check still runs, and
                // the method then returns false.
                int sec = Mathf.CeilToInt(CD + lastFrameTime - Time.time);
                view.ShowTip(string.Format("{0}秒后才能发言!", sec));
            }
            // The World channel also needs CanSpeak, which the game sets through
            // CSChatSystemMgr.SetBool.
            if (CSSingleton<CSChatManager>.Instance.CurrentChannel.ChannelType == ChannelType.World)
            {
                if (!CSChatSystemMgr.Instance.CanSpeak)
                {
                    view.ShowTip("你太年轻了, 多玩一会吧");
                    return false;
                }
            }
            return canSend;
        }

        private bool canSend;
        /// <summary>
        /// Time.time of the last send, the start of the cooldown.
        /// </summary>
        private float lastFrameTime;

        private void SendCD()
        {
            canSend = false;
            lastFrameTime = Time.time;
        }
        public override void Update()
        {
            if (!canSend)
            {
                // The cooldown ends once CD seconds have passed since the last send.
                if (Time.time >= lastFrameTime + CD)
                {
                    canSend = true;
                }
            }
            if (recordState == RecordState.Recording)
            {
                float strength = Time.time - startRecordTime;
                // The bar grows linearly: with a maximum width of 200, 2.5 seconds in gives 200 /
                // 5 * 2.5 = 100.
                voiceLine.width = Mathf.RoundToInt(maxLengthOfVoiceLine / RECORD_TIME * strength);
                if (Time.time - startRecordTime >= RECORD_TIME)
                {
                    // Reaching the cap is handled exactly like the user releasing the button.
                    OnVoiceBtnRelease();
                }
            }
        }
        private void OnSendBtnClick()
        {
            if (!CheckCanSend()) return;
            string value = inputField.value;
            // Empty input returns silently; input that is blank after stripping and filtering gets
            // a tip.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            value = specialRegex.Replace(value, "");
            // The game's filter sees text that has already had surrogates removed.
            value = CSChatSystemMgr.Instance.TextFilter(value);
            if (string.IsNullOrEmpty(value.Trim()))
            {
                view.ShowTip("发送内容不能为空");
                return;
            }
            // The sender and channel come from CSChatManager when the message is built; the input
            // is cleared and the cooldown started only after the send call.
            CSSingleton<CSChatController>.Instance.SendMessage(new CSMessage(value), null, null);
            inputField.value = "";
            SendCD();
        }

        private void OnKeyboardBtnClick()
        {
            // Switches to typing: shows the text field and the voice-mode button, and hides the
            // hold-to-record button and the keyboard button.
            inputField.gameObject.SetActive(true);
            voiceInpBtn.gameObject.SetActive(false);
            voiceBtn.gameObject.SetActive(true);
            keyboardBtn.gameObject.SetActive(false);
        }

        private void OnVoiceBtnClick()
        {
            // Switches to voice: hides the text field and shows the hold-to-record button.
            inputField.gameObject.SetActive(false);
            voiceInpBtn.gameObject.SetActive(true);
            voiceBtn.gameObject.SetActive(false);
            keyboardBtn.gameObject.SetActive(true);
        }

        private void OnVoiceInpBtnPress()
        {
            if (!CheckCanSend()) return;
            if(recordState!= RecordState.Recording)
            {
                recordState = RecordState.Recording;
                voiceIcon.SetActive(true);
                // The full bar width is read again from the voice icon on each press.
                maxLengthOfVoiceLine = voiceIcon.GetComponent<UISprite>().width;
                voiceLine.width = 2;
                startRecordTime = Time.time;
                yDelta = 0;
                // Recording errors are reported through OnRecordVoiceFail.
                CSSingleton<CSAudioController>.Instance.StartRecord(OnRecordVoiceFail);
            }
            else {
                // Pressing again while recording only shows a tip.
                view.ShowTip("请等待上次录音完成");
            }
        }
        private void OnVoiceInpBtnDrag(GameObject go, Vector2 delta)
        {
            if (recordState== RecordState.Recording)
            {
                yDelta += delta.y;
                // More than 50 units of accumulated drag cancels the recording; the state becomes
                // Dull, so the later release does nothing.
                if (yDelta > 50)
                {
                    recordState = RecordState.Dull;
                    voiceIcon.SetActive(false);
                    CSSingleton<CSAudioController>.Instance.CancelRecord();
                }
            }
        }
        private void OnVoiceBtnRelease()
        {
            if (recordState == RecordState.Recording)
            {
                // Under one second, the recording is stopped without a callback, so nothing is
                // sent and no cooldown starts.
                if(Time.time - startRecordTime<1)
                {
                    view.ShowTip("录音时间过短");
                    CSSingleton<CSAudioController>.Instance.StopRecord(null);
                }
                else
                {
                    // The callback builds and sends a voice message from the code, duration and
                    // text. The cooldown starts at release, not when the callback fires.
                    CSSingleton<CSAudioController>.Instance.StopRecord((vcode,time,text) => {
                        CSAudioMessage msg = new CSAudioMessage();
                        Voice vo = new Voice(vcode, time,text);
                        msg.Audio = vo;
                        CSSingleton<CSChatController>.Instance.SendMessage(msg, null, null);
                    });
                    SendCD();
                }
                // The state is reset and the icon hidden whether or not a message was sent.
                recordState = RecordState.Dull;
                voiceIcon.SetActive(false);
            }
        }
        private void OnRecordVoiceSucceed(string vcode, int time,string text)
        {
            // Wraps a recorded voice in a message dated now and sends it.
            Voice vo = new Voice(vcode, time,text);
            CSAudioMessage msg = new CSAudioMessage(vo);
            CSSingleton<CSChatController>.Instance.SendMessage(msg, null, null);
        }

        private void OnRecordVoiceFail(string error)
        {
            // An error containing this code gets its own tip, and any other error gets the generic
            // one; the raw error is always logged.
            if (error.IndexOf("10118") > -1)
            {
                view.ShowTip("您好像没有说话哦!");
            }
            else
            {
                view.ShowTip("录音失败");
            }
            ChatSystemLog.Debug(error);
        }

        private void OnFaceBtnClick()
        {
            faceView.Show(AddFace);
        }

        private void AddFace(int i)
        {
            if (!CheckCanSend()) return;
            // The face name for index i is wrapped in brackets and sent as an ordinary text
            // message, so a face named "smile" is sent as "[smile]".
            string msg = string.Format("[{0}]", CSFaceModel.Instance.GetFace(i));
            CSSingleton<CSChatController>.Instance.SendMessage(new CSMessage(msg), null, null);
            SendCD();
        }
        public override void OnDestroy()
        {
            // Passes destruction on to the face panel.
            faceView.OnDestroy();
        }
    }

    /// <summary>
    /// 半屏聊天的管理
    /// 用于全局的设置和管理
    /// </summary>
    public class CSChatSystemMgr
    {
        /// <summary>
        /// Null until the first login success, and again after Destroy.
        /// </summary>
        private CSChatSystemView chatView;
        private static CSChatSystemMgr _instance;

        public static CSChatSystemMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CSChatSystemMgr();
                    // The listener is registered once, when the instance is first created.
                    CSEventDispatcher.AddEventListener<bool>("ChatSystemButtonClickEvent", _instance.OnChatSystemButtonClick);
                }
                return _instance;
            }
        }

        /// <summary>
        /// Speaking in the World channel is allowed until SetBool(false).
        /// </summary>
        private bool m_canSpeak = true;
        public bool CanSpeak
        {
            get { return m_canSpeak; }
        }

        // 游戏通过这个设置按钮点击的回调函数
        private Action<bool> m_onChatSystemButtonClick;

        // 可给游戏设置一个过滤器
        private Func<string, string> m_textFilter;

        private bool isInit = false;
        private bool isVisiable = true;

        private GameObject go;

        /// <summary>
        /// Only the first call with a non-null template takes effect; later calls are ignored.
        /// </summary>
        public static void Init(GameObject chatView)
        {
            if (!Instance.isInit && chatView != null)
            {
                Instance.go = chatView;
                LoginManager.Instance.LoginSuccess += Instance.OnLoginSuccess;
                Common.Main.Instance.ExecuteOnUpdate += Instance.Update;
                Common.Main.Instance.ExecuteOnLateUpdate += Instance.LateUpdate;
                Instance.isInit = true;
            }
        }
        private void OnLoginSuccess()
        {
            // The view is created on login success. The handler stays registered, so a login after
            // Destroy creates a new view.
            if (chatView == null)
                Create();
        }

        private CSChatSystemMgr()
        { }
        private CSChatSystemView Create()
        {
            // Instantiates a copy of the template; the template itself never becomes the view. If
            // a view already exists or there is no template, this only logs.
            if (chatView == null && go != null)
            {
                GameObject go2 = UnityEngine.Object.Instantiate(go);
                chatView = new CSChatSystemView(go2);
                // A SetVisible(false) made before creation is applied to the new view.
                if (!isVisiable)
                    chatView.SetActive(false);
            }
            else
            {
                SystemLog.Info("创建半屏聊天失败");
            }
            return chatView;
        }

        /// <summary>
        /// 设置聊天系统是开还是关状态
        /// </summary>
        public void SetActive(bool isActive,bool isAnimation = true)
        {
            // Without a view this does nothing and, unlike SetVisible, isn't remembered.
            if (chatView != null)
            {
                if (isActive)
                {
                    if (isAnimation)
                        chatView.ShowView();
                    else
                        chatView.Show();
                }
                else
                {
                    if (isAnimation)
                        chatView.HideView();
                    else
                        chatView.Hide();
                }
            }
        }

        /// <summary>
        /// 设置聊天按钮、聊天界面等整个聊天系统是否可见
        /// </summary>
        public void SetVisible(bool isVisible)
        {
            if (chatView != null)
            {
                chatView.SetActive(isVisible);
            }
            // Stored even without a view, so Create can apply it later.
            isVisiable = isVisible;
        }

        /// <summary>
        /// 销毁聊天系统
        /// </summary>
        public void Destroy()
        {
            if (chatView != null)
            {
                chatView.Destroy();
                chatView = null;
            }
        }

        private void Update()
        {
            if (chatView != null)
                chatView.Update();
        }
        public void LateUpdate()
        {
            if (chatView != null)
                chatView.LateUpdate();
        }

        public void SetAction(Action<bool> onChatSystemButtonClick,
            Func<string, string> textFilter)
        {
            // Passing null clears the matching callback.
            m_onChatSystemButtonClick = onChatSystemButtonClick;
            m_textFilter = textFilter;
        }

        public void SetBool(bool canSpeak)
        {
            m_canSpeak = canSpeak;
        }
        public void OnChatSystemButtonClick(bool isOpen)
        {
            // Forwards the chat button event to the game's callback, if one is set.
            if (m_onChatSystemButtonClick != null)
                m_onChatSystemButtonClick(isOpen);
        }

        public string TextFilter(string text)
        {
            // Without a filter, logs and returns the text unchanged.
            if (m_textFilter != null)
                return m_textFilter(text);
            else
            {
                SystemLog.Info("文字过滤器为空");
                return text;
            }
        }

    }
}
