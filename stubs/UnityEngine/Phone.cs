// Stand-in for the phone platform: the Android activity (UnityPlayer.currentActivity) of the phone build with the
// platform SDK in it, the Java side that src's Com/SDK reaches through AndroidJavaObject.Call. The start selects it
// (Select); Application.platform is then Android. Each method name it serves does the platform's part on this
// machine and answers as the platform does, with UnitySendMessage: the named public method of SDKCallback (on the
// scene object carrying it) with one string, on the next frame. A name it does not serve is logged, unanswered.
// Its setting: the raw platform id (the channel build it stands for) and the accounts of its login dialog,
// "account:uid:token[:phone]" each, comma-separated (the phone the user binds to the account in the
// platform's account settings); the first is the one that logs in. Its own facts: the game id
// the platform knows this game by and the device (id, operator, network, OS, brand, model), which the
// engine's SystemInfo reports too.
// Its store (Store, PHONE_STORE in the example; by default phone-store in the temporary folder): the platform's
// voice service on this machine, where the clips the players' stand-ins upload are kept by voice code, so a
// second player started with the same store downloads them.
// Its place (Place, PHONE_PLACE in the example): what its location service finds, "latitude,longitude,nation,
// province,city,address"; empty, the phone cannot be located.
// Its image service (Photos, PHONE_PHOTOS in the example; by default stubs/GameServer/sample/http, the folder
// the game server stand-in serves over HTTP as example/start.sh starts both): an uploaded photo is kept there
// as photos/<uid>/<file name>, its address http://img.phone.example/photos/<uid>/<file name>; empty, the
// service cannot be reached.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Phone
    {
        internal static bool selected, paused;
        private static string platformId;
        private static readonly List<string[]> accounts = new List<string[]>();
        private static int signedIn = -1;
        private static readonly HashSet<int> bound = new HashSet<int>();
        private const string GameId = "1";
        internal const string DeviceId = "860000000000001", Operator = "Test Mobile", Network = "WIFI";
        internal const string OSName = "Android", OSVersion = "10", Brand = "Standin", Model = "Phone 1";
        private static List<(string method, string text)> messages = new List<(string, string)>();
        public static string Store = Path.Combine(Path.GetTempPath(), "phone-store");
        public static string Place = "31.23,121.47,China,Shanghai,Shanghai,1 Main Road";
        public static string Photos = "stubs/GameServer/sample/http";
        private static float talkStart;
        private static bool micOff;

        /// The activity's methods that this stand-in serves, by name, each given the call's arguments.
        private static readonly Dictionary<string, Action<object[]>> methods = new Dictionary<string, Action<object[]>>
        {
            // the start: the SDK is up (platform id, tag, game id, init ok), no newer client, the login dialog
            ["InitFengniaoSDK"] = args => Send("SdkInitComplete", platformId + "$android$" + GameId + "$1"),
            ["AutoUpdate_FN"] = args => Send("NotNewVersion", ""),
            ["Login_FN"] = args => SignIn("LoginComplete", Math.Max(signedIn, 0)),
            ["ShowFloatBar_FN"] = Recorded,
            // the login dialog again, where the phone's next account logs in
            ["SwitchUser_FN"] = args => SignIn("LoginSwitchUserComplete", (signedIn + 1) % Math.Max(accounts.Count, 1)),
            // the device's facts
            ["getDeviceID"] = args => Send("ReceiveDeviceID", DeviceId),
            ["getOperator"] = args => Send("ReceiveOperator", Operator),
            ["getNetWorkType"] = args => Send("ReceiveNetWorkType", Network),
            ["getWeithAndHeight"] = args => Send("ReceiveWeithAndHeight", Screen.width + "*" + Screen.height),
            ["getOSVersion"] = args => Send("ReceiveOSVersion", OSVersion),
            ["getOSName"] = args => Send("ReceiveOSName", OSName),
            ["getPhoneBrand"] = args => Send("ReceivePhoneBrand", Brand),
            ["getPhoneType"] = args => Send("ReceivePhoneType", Model),
            // payment: the platform has its pay page, but no payment service is reachable from this machine,
            // so every order ends unpaid (PayFailed), never PaySuccess
            ["IsSupportPay"] = args => Send("IsSupportPayBack", "1"),
            ["Pay_FN"] = args => Send("PayFailed", "no payment service reachable"),
            // the platform's pages: each shows (logged) until the user closes it; the web video's close is
            // answered, the exit quits; in the account settings the user binds the account's phone
            ["openWebView"] = args => { Log("shows the web video"); Send("OpenWebViewBack", "closed"); },
            ["Open4399BoxSign"] = Shows("the game box sign-in"),
            ["ShowUserCenter_FN_4399"] = Shows("the user center"),
            ["OpenUserCenter_FN"] = Shows("the user center"),
            ["ShowQQServices_FN_4399"] = Shows("the QQ services"),
            ["openAccountSet"] = args => { Log("shows the account settings"); BindPhone(); },
            ["ExitApp_FN"] = args => Send("SdkExitComplete", ""),
            ["getBandPhoneInfo"] = args => Send(bound.Contains(signedIn) ? "GetBindPhoneInfo" : "GetBindPhoneInfoUnBind",
                bound.Contains(signedIn) ? accounts[signedIn][3] : ""),
            // the role logs go to the platform's statistics: the call's log line is all
            ["LoginServerLog_FN"] = Recorded,
            ["CreateRoleLog_FN"] = Recorded,
            ["EnterGameLog_FN"] = Recorded,
            ["RoleLevelLog_FN"] = Recorded,
            // the recorder: a blank clip (8 kHz 8-bit PCM silence) as long as the talk, at most 10 s, to the
            // given path, then EndTalk; with the microphone denied (`phone mic off`) TalkErr
            ["startTalk"] = args => talkStart = Time.time,
            ["stopTalk"] = args =>
            {
                if (micOff) { Send("TalkErr", "no microphone permission"); return; }
                Directory.CreateDirectory(Path.GetDirectoryName((string)args[0]));
                File.WriteAllBytes((string)args[0], Enumerable.Repeat((byte)128, (int)(Math.Min(Time.time - talkStart, 10f) * 8000)).ToArray());
                Send("EndTalk", "");
            },
            // the location service: the place, or updateLocationFail without one
            ["startLocation"] = args => Send(Place == "" ? "updateLocationFail" : "updateLocation", Place == "" ? "no location" : Place),
            ["stopLocation"] = Recorded,
            // the camera and the gallery: the photo taken or picked is a blank image under the given name in
            // the given folder; the image service keeps an upload in Photos, or uploadImageFail without it
            ["takePhoto"] = TakePhoto,
            ["takeSave"] = TakePhoto,
            ["uploadImage"] = args =>
            {
                if (Photos == "") { Send("uploadImageFail", "no image service"); return; }
                string name = "photos/" + accounts[signedIn][1] + "/" + Path.GetFileName((string)args[0]);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Photos, name)));
                File.Copy((string)args[0], Path.Combine(Photos, name), true);
                Send("uploadImageSuccess", "http://img.phone.example/" + name);
            },
            // sharing: the share info of the role (link$image$title$desc$QR image, base64), the platform's share
            // dialog, where the user shares to QQ friends, and the share photo made as a blank image at its path
            ["getShareInfo"] = args => Send("GetShareInfoSuccess", "http://share.example/s/" + args[1] + "$$Snake battle$Come and play with me$" + BlankImage),
            ["initShareData"] = Recorded,
            ["share"] = args => Send("ShareSuccess", "qq_friends"),
            ["shareText"] = args => Send("ShareTextSuccess", "qq_friends"),
            ["makeSharePhotoV3"] = MakeSharePhoto,
            ["makeSharePhotoV2"] = MakeSharePhoto,
            ["makeSharePhoto"] = MakeSharePhoto,
            ["sharePhoto"] = args => Send("SharePhotoSuccess", "qq_friends"),
            // the voice service: the clip kept in the store under a new voice code; a download copies it to the path
            ["uploadVoice"] = args =>
            {
                string vcode = args[0] + "-" + Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(Store);
                File.Copy((string)args[2], Path.Combine(Store, vcode));
                Send("ReceiveUploadVoice", vcode);
            },
            ["downloadVoice"] = args =>
            {
                if (!File.Exists(Path.Combine(Store, (string)args[0]))) { Send("ReceiveDownloadVoiceErr", (string)args[0]); return; }
                Directory.CreateDirectory(Path.GetDirectoryName((string)args[2]));
                File.Copy(Path.Combine(Store, (string)args[0]), (string)args[2], true);
                Send("ReceiveDownloadVoice", (string)args[0]);
            },
        };

        /// The phone player instead of the desktop one: the platform of raw id platformId with these accounts.
        public static void Select(string platformId, string accounts)
        {
            selected = true;
            Phone.platformId = platformId;
            foreach (string account in (accounts ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                Phone.accounts.Add(account.Split(':'));
        }

        /// Each call is logged, "[phone] name (args)", then served.
        internal static void Call(string method, object[] args)
        {
            Log(method, args);
            if (methods.TryGetValue(method, out Action<object[]> serve))
                serve(args);
            else
                Log(method + " is not stood in: unanswered");
        }

        private static void Recorded(object[] args) { }

        /// A blank image (1x1 PNG), base64.
        private const string BlankImage = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        private static void MakeSharePhoto(object[] args)
        {
            File.WriteAllBytes((string)args[1], Convert.FromBase64String(BlankImage));
            Send("MakeSharePhotoSuccess", (string)args[1]);
        }

        private static void TakePhoto(object[] args)
        {
            File.WriteAllBytes(Path.Combine((string)args[1], (string)args[0]), Convert.FromBase64String(BlankImage));
            Send("takePhoto", (string)args[0]);
        }

        private static Action<object[]> Shows(string page)
        {
            return args => Log("shows " + page);
        }

        /// The signed-in account's phone, when it has one, is bound: GetBindPhoneReward.
        private static void BindPhone()
        {
            if (signedIn < 0 || accounts[signedIn].Length < 4 || !bound.Add(signedIn)) return;
            Log("the user binds " + accounts[signedIn][3]);
            Send("GetBindPhoneReward", accounts[signedIn][3]);
        }

        /// What the user does on the phone outside the game, typed: `phone logout` (the platform's own
        /// log-out, from its float bar), `pause` (the game goes to the background: the activity's onPause,
        /// then no frames run and `wait` only moves the clock on), `resume` (back to the foreground) and a
        /// gamepad's `pad <button> down|up` or `pad <stick> <x> <y>` (BUTTON_A, STICK_L as the platform
        /// names them; x right, y down), `phone mic off|on` (the microphone permission denied or given
        /// in the phone's settings). Null for a command that is not the phone's.
        internal static string Command(string[] parts)
        {
            if (!selected) return null;
            switch (string.Join(" ", parts))
            {
                case "phone logout":
                    signedIn = -1;
                    Send("LogoutComplete", "");
                    break;
                case "pause":
                    Send("ReceiveOnPause", "");
                    break;
                case "resume":
                    paused = false;
                    Send("ReceiveOnResume", "");
                    break;
                case "phone mic off":
                case "phone mic on":
                    micOff = parts[2] == "off";
                    break;
                default:
                    if (parts[0] != "pad" || parts.Length < 3) return null;
                    if (parts[2] == "down" || parts[2] == "up")
                        Send(parts[2] == "down" ? "HandshankButtonDown" : "HandshankButtonUp", parts[1]);
                    else
                        Send("HandshankStick", parts[1] + "," + parts[2].Replace(' ', ','));
                    break;
            }
            // the frame that delivers the message; after a pause no more run
            Host.RunFrame(Host.FrameTime);
            if (parts[0] == "pause") paused = true;
            return string.Join(" ", parts);
        }

        /// The account at index logs in through the login dialog: account$timestamp$sign$uid$targetServer$token
        /// to callback; with no account on the phone the dialog can only be closed: LoginCancel.
        private static void SignIn(string callback, int index)
        {
            if (index >= accounts.Count)
            {
                Send("LoginCancel", "");
                return;
            }
            signedIn = index;
            string[] account = accounts[index];
            Log("login dialog: " + account[0] + " logs in");
            Send(callback, string.Join("$", account[0], DateTimeOffset.UtcNow.ToUnixTimeSeconds(), "", account[1], "", account[2]));
        }

        private static void Log(string what, params object[] args)
        {
            Debug.Log("[phone] " + what + (args.Length > 0 ? " (" + string.Join(", ", args) + ")" : ""));
        }

        /// UnitySendMessage to SDKCallback, delivered on the next frame.
        private static void Send(string method, string text)
        {
            messages.Add((method, text));
        }

        /// Called by the host at the start of each frame.
        internal static void Deliver()
        {
            if (messages.Count == 0) return;
            List<(string method, string text)> due = messages;
            messages = new List<(string, string)>();
            GameObject target = Host.AllObjects(false).FirstOrDefault(go => go.GetComponent("SDKCallback") != null);
            foreach ((string method, string text) in due)
                target?.SendMessage(method, text);
        }
    }
}
