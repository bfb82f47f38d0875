/*
 * Pops up a profile card for a chat user with head icon, gender, name, area and a follow toggle,
 * plus buttons for private chat and for the user's home page. Show draws the passed user at once,
 * then requests the full home page and redraws the card when it arrives. Hide and each of the
 * chat, zone and cancel buttons close the card. The follow button calls the chat controller's
 * follow or unfollow; on success it flips the user's Followed flag and relabels the button.
 */
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;

namespace DORVOZA.CCHalf.UI
{
    public class CSPersonInfoBox
    {
        private GameObject gameObject;
        private Transform transform;

        #region component
        private UITexture tt_Head;
        private UISprite sp_Head;
        private UISprite sp_SexIcon;
        private UILabel lb_Name;
        private UILabel lb_Area;
        private UISprite sp_Attention;
        private UILabel lb_Attention;
        #endregion

        private CSUser player;
        /// <summary>
        /// True only between Show and Hide; SetUser ignores calls while it is false.
        /// </summary>
        private bool isShow;

        public CSPersonInfoBox(GameObject go)
        {
            gameObject = go;
            transform = go.transform;

            tt_Head = transform.Find("Bg/HeadBg/tHeadIcon").GetComponent<UITexture>();
            sp_Head = transform.Find("Bg/HeadBg/sHeadIcon").GetComponent<UISprite>();
            sp_SexIcon = transform.Find("Bg/SexIcon").GetComponent<UISprite>();
            lb_Name = transform.Find("Bg/Name").GetComponent<UILabel>();
            lb_Area = transform.Find("Bg/Area").GetComponent<UILabel>();
            sp_Attention = transform.Find("Bg/AttentionBtn").GetComponent<UISprite>();
            lb_Attention = transform.Find("Bg/AttentionBtn/Label").GetComponent<UILabel>();

            // A layout group is added at runtime to lay out the action buttons, with a padding of
            // (20, 0).
            CSLayoutGroup buttonGroup = transform.Find("Bg/ButtonGroup").gameObject.AddComponent<CSLayoutGroup>();
            buttonGroup._padding = new UnityEngine.Vector2(20, 0);

            UIButton btn_Cancel = transform.Find("CancelBg").GetComponent<UIButton>();
            UIButton btn_DoubleAttention = transform.Find("Bg/AttentionBtn").GetComponent<UIButton>();
            UIButton btn_SendMsg = transform.Find("Bg/ButtonGroup/SendMsgBtn").GetComponent<UIButton>();
            UIButton btn_Zone = transform.Find("Bg/ButtonGroup/ZoneBtn").GetComponent<UIButton>();
            
            // The send-message button is forced visible whatever its state in the prefab.
            btn_SendMsg.gameObject.SetActive(true);

            EventDelegate.Add(btn_Cancel.onClick, Hide);
            EventDelegate.Add(btn_SendMsg.onClick, OnSendMsgBtn);
            EventDelegate.Add(btn_Zone.onClick, OnZoneBtn);
            EventDelegate.Add(btn_DoubleAttention.onClick, OnAttentionBtn);
        }

        public void Show(CSUser speaker)
        {
            isShow = true;
            // The passed user is shown at once, so the card is filled in while the home page
            // loads.
            SetUser(speaker);

            // The callback may arrive after Hide or after another user is shown. SetUser ignores it
            // then through isShow, and the callback skips it when the shown user has changed.
            CSSingleton<CSUserController>.Instance.GetUserHomePage(speaker._User.UserBase.Uuid, user =>
            {
                // The reference check passes only while player is still the object passed to this
                // Show; showing another user replaces it.
                if (player == speaker) SetUser(user);
            }, DebugError);

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            isShow = false;
            // Hide also turns off the sprite head widget; SetUser turns the right widget back on
            // at the next Show.
            sp_Head.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }

        private void SetUser(CSUser player)
        {
            if (!isShow) return;

            this.player = player;

            if (player.CheckLocalHead())
            {
                sp_Head.spriteName = player._User.UserBase.Headimg;
                sp_Head.gameObject.SetActive(true);
                tt_Head.gameObject.SetActive(false);
            }
            else
            {
                // Both head widgets stay hidden until the download finishes or fails.
                sp_Head.gameObject.SetActive(false);
                tt_Head.gameObject.SetActive(false);
                HeadImgMgr.Instance.GetSprite(
                    player._User.UserBase.Headimg,
                    OnImageDone,
                    OnImageFail
                );
            }

            lb_Area.text = player._User.UserBase.Addr;
            // Sex 1 shows the man icon and any other value the woman icon; the name is set the
            // same way in both branches.
            if (player._User.UserBase.Sex == 1)
            {
                sp_SexIcon.spriteName = "man";
                lb_Name.text = player._User.UserBase.Name;
            }
            else
            {
                sp_SexIcon.spriteName = "woman";
                lb_Name.text = player._User.UserBase.Name;
            }
            AttentionBtnTxt();
        }

        private void OnSendMsgBtn()
        {
            CSSingleton<CSChatController>.Instance.LaunchSingleChat(player);
            Hide();
        }

        private void OnZoneBtn()
        {
            CSSingleton<CSChatController>.Instance.SeeUserHomepage(player);
            Hide();            
        }

        private void OnAttentionBtn()
        {
            // Followed is flipped only in the success callback, so the label keeps its old text
            // until the controller reports success, and failures are only logged.
            if (player._User.Followed)
            {
                CSSingleton<CSChatController>.Instance.UnfollowUser(player, () => {
                    player._User.Followed = false;
                    AttentionBtnTxt();
                }, (string error) =>
                {
                    SystemLog.Info(error);
                });

            }
            else
            {
                CSSingleton<CSChatController>.Instance.FollowUser(player, () => {
                    player._User.Followed = true;
                    AttentionBtnTxt();
                }, (string error) =>
                {
                    SystemLog.Info(error);
                });
            }
        }

        private void OnImageDone(UnityEngine.Sprite pic)
        {
            // Maps the sprite's pixel rect into 0-1 UV space by dividing by the texture size.
            tt_Head.mainTexture = pic.texture;
            tt_Head.uvRect = new UnityEngine.Rect(
                pic.rect.x / pic.texture.width, pic.rect.y / pic.texture.height,
                pic.rect.width / pic.texture.width, pic.rect.height / pic.texture.height
            );
            tt_Head.gameObject.SetActive(true);
            sp_Head.gameObject.SetActive(false);
        }

        private void OnImageFail(string error)
        {
            sp_Head.spriteName = CSUser.GetDefaultHead();
            tt_Head.gameObject.SetActive(false);
            sp_Head.gameObject.SetActive(true);
            SystemLog.Info(error);
        }

        /// <summary>
        /// Followed users get the already-followed label and one button sprite; all others get the
        /// +follow label and the other sprite.
        /// </summary>
        private void AttentionBtnTxt()
        {
            if (player._User.Followed)
            {
                lb_Attention.text = "已关注";
                sp_Attention.spriteName = "btn2__bg";
            }
            else
            {
                lb_Attention.text = "+关注";
                sp_Attention.spriteName = "btn1__bg";
            }
        }

        /// <summary>
        /// Failure handler for the home page request; it only logs, so the card keeps the data of
        /// the user first passed to Show.
        /// </summary>
        private void DebugError(string error)
        {
            SystemLog.Info(error);
        }
    }
}
