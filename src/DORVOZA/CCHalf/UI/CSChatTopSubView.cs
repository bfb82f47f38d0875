/*
 * Init wires the tabs, the world list and one box factory per message template, and subscribes to
 * the world-channel and send-failure events, which stay heard until OnDestroy; RegisteredEvent and
 * CancelEvent add and remove only the person-card listener. Each Update compares CSChatManager's
 * current channel with the shown one, rebuilds the list when they differ, then appends the shown
 * channel's unread messages. Boxes live in a linked list of message and box pairs, oldest first,
 * capped at MAXBOX by recycling the oldest through its factory. The world list reuses item
 * objects, growing them on demand and hiding spare ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using DORVOZA.Common;
using DORVOZA.CCHalf.Controller;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;

namespace DORVOZA.CCHalf.UI
{
    /// <summary>
    /// Upper part of the half-screen chat: the channel tabs (world, gang, nearby), the world
    /// channel list and the message list of the current channel, whose boxes come from one
    /// factory per UIMessageBoxType; a head or the horn banner opens the person card.
    /// </summary>
    public class CSChatTopSubView : CSBaseSubView
    {
        /// <summary>
        /// Most boxes kept at once; the 51st message recycles the oldest box.
        /// </summary>
        private const int MAXBOX = 50;
        /// <summary>
        /// Tab order; go_TabRedPoints uses the same indexes.
        /// </summary>
        private static readonly ChannelType[] tabs = { ChannelType.World, ChannelType.Gang, ChannelType.Neighbor };

        private GameObject[] go_TabRedPoints;
        private UILabel lb_WorldName;
        private GameObject go_WorldList;
        private UIGrid grid_WorldList;
        private GameObject go_WorldItem;
        /// <summary>
        /// Pooled world list items; items past the current world channel count are hidden, not
        /// destroyed.
        /// </summary>
        private List<GameObject> worldItems = new List<GameObject>();
        private UIScrollView scv_Msg;
        private UITable table_Msg;
        private CSPersonInfoBox personInfoBox;

        private Dictionary<UIMessageBoxType, CSMessageBoxFactory> factories = new Dictionary<UIMessageBoxType, CSMessageBoxFactory>();
        /// <summary>
        /// Shown boxes in arrival order, each paired with its message so a send failure can find
        /// its box by message id.
        /// </summary>
        private LinkedList<KeyValuePair<CSMessage, CSUIMessageBox>> boxes = new LinkedList<KeyValuePair<CSMessage, CSUIMessageBox>>();
        /// <summary>
        /// Null at start, so the first Update with a current channel builds the list.
        /// </summary>
        private CSChannel shownChannel;
        /// <summary>
        /// Grows with every box made and is never reset, so names keep rising across channel
        /// switches.
        /// </summary>
        private int boxIndex;

        public CSChatTopSubView(GameObject go, CSChatSystemView view) : base(go, view, true)
        {
        }

        public override void Init()
        {
            go_TabRedPoints = new GameObject[tabs.Length];
            for (int i = 0; i < tabs.Length; i++)
            {
                ChannelType type = tabs[i];
                Transform tab = transform.Find(type + "Btn");
                // type is a fresh local per iteration, so each lambda opens its own tab; the tab
                // object is found by the type name plus Btn, such as WorldBtn.
                EventDelegate.Add(tab.GetComponent<UIButton>().onClick, () => OnTab(type));
                go_TabRedPoints[i] = tab.Find("RedPoint").gameObject;
            }
            lb_WorldName = transform.Find("WorldBtn/Label").GetComponent<UILabel>();
            EventDelegate.Add(transform.Find("WorldListBtn").GetComponent<UIButton>().onClick, OnWorldListBtn);
            go_WorldList = transform.Find("WorldList").gameObject;
            grid_WorldList = transform.Find("WorldList/Grid").GetComponent<UIGrid>();
            go_WorldItem = transform.Find("WorldList/Grid/Item").gameObject;
            go_WorldItem.SetActive(false);
            go_WorldList.SetActive(false);

            scv_Msg = transform.Find("MsgScrollView").GetComponent<UIScrollView>();
            table_Msg = transform.Find("MsgScrollView/MsgTable").GetComponent<UITable>();
            // Only the other-user boxes get this head callback to open the person card; the
            // player's own boxes take none.
            Action<CSUser> onHead = ShowPersonInfo;
            AddFactory(new CSUIMyMessageBox(Template("MyText")));
            AddFactory(new CSUIOtherMessageBox(Template("OtherText"), onHead));
            AddFactory(new CSUIMyVoiceMsgBox(Template("MyVoice")));
            AddFactory(new CSUIOtherVoiceMsgBox(Template("OtherVoice"), onHead));
            AddFactory(new CSUIMyCardMsgBox(Template("MyCard")));
            AddFactory(new CSUIOtherCardMsgBox(Template("OtherCard"), onHead));
            AddFactory(new CSUIMyCanvassBox(Template("MyCanvass")));
            AddFactory(new CSUIOtherCanvassBox(Template("OtherCanvass"), onHead));

            personInfoBox = new CSPersonInfoBox(transform.Find("PersonInfoBox").gameObject);
            personInfoBox.Hide();

            // Heard while the panel is hidden too: the default world channel is only joined from
            // here, and a failed send must still mark its box.
            CSEventDispatcher.AddEventListener<CSChannel>("GetWorldChannelBack", OnWorldChannelBack);
            CSEventDispatcher.AddEventListener<string, string>("MessageSendFail", OnSendFail);
        }

        public override void RegisteredEvent()
        {
            CSEventDispatcher.AddEventListener<CSUser>("OpenPersonInfoView", ShowPersonInfo);
        }

        public override void CancelEvent()
        {
            CSEventDispatcher.RemoveEventListener<CSUser>("OpenPersonInfoView", ShowPersonInfo);
        }

        public override void OnDestroy()
        {
            CSEventDispatcher.RemoveEventListener<CSChannel>("GetWorldChannelBack", OnWorldChannelBack);
            CSEventDispatcher.RemoveEventListener<string, string>("MessageSendFail", OnSendFail);
        }

        /// <summary>
        /// Follows CSChatManager.CurrentChannel, adds the messages that arrived for it since the
        /// last frame, and marks the other tabs that have new messages.
        /// </summary>
        public override void Update()
        {
            CSMessageController msgController = CSSingleton<CSMessageController>.Instance;
            if (CSChatManager.Instance.CurrentChannel != shownChannel)
                ShowChannel(CSChatManager.Instance.CurrentChannel);
            // The returned unread messages are drawn and that list is cleared, and the table is
            // repositioned only when something was added.
            LinkedList<CSMessage> unread = msgController.GetUnreadMessage(shownChannel);
            if (unread.Count > 0)
            {
                foreach (CSMessage msg in unread)
                    AddBox(msg);
                unread.Clear();
                Reposition();
            }
            // A red point shows only on a tab other than the shown channel's type that has new
            // messages; on World, new gang messages light the Gang point.
            for (int i = 0; i < tabs.Length; i++)
                go_TabRedPoints[i].SetActive(tabs[i] != shownChannel.ChannelType && msgController.HasNewMessage(TabChannel(tabs[i])));
            lb_WorldName.text = CSChatManager.Instance.WorldChannel.ChannelName;
        }

        /// <summary>
        /// Drops every box back to its factory, then refills from the channel's stored messages;
        /// AddBox's cap still applies, so of 80 pulled messages only the last 50 added remain.
        /// </summary>
        private void ShowChannel(CSChannel channel)
        {
            shownChannel = channel;
            while (boxes.Count > 0)
                RemoveFirstBox();
            foreach (CSMessage msg in CSSingleton<CSMessageController>.Instance.PullMessage(channel))
                AddBox(msg);
            Reposition();
        }

        private void AddBox(CSMessage msg)
        {
            // At the cap the oldest box goes first, keeping the count at 50.
            if (boxes.Count >= MAXBOX)
                RemoveFirstBox();
            // The message is the player's own when its sender's Uuid matches the current user's,
            // which picks the My or Other box type.
            bool mine = msg.FromUser._User.UserBase.Uuid == CSChatManager.Instance.CurrentUser._User.UserBase.Uuid;
            CSUIMessageBox box = factories[BoxType(msg.MessageType, mine)].CreateObject();
            box.SetActive(true);
            // Named by arrival so the table keeps the order.
            box.gameObject.name = (boxIndex++).ToString("D8");
            box.SetMessage(msg);
            // A message already failed before it is drawn, such as after a channel switch, gets
            // its red point here; failures while shown come through OnSendFail.
            if (msg.state == CSMessageState.Fail)
                box.ShowRedPoint();
            boxes.AddLast(new KeyValuePair<CSMessage, CSUIMessageBox>(msg, box));
        }

        private void RemoveFirstBox()
        {
            // Hides the oldest box and returns it to the factory of its own type; the list must
            // not be empty.
            CSUIMessageBox box = boxes.First.Value.Value;
            boxes.RemoveFirst();
            box.SetActive(false);
            factories[box.type].DeleteObject(box);
        }

        private void Reposition()
        {
            table_Msg.Reposition();
            scv_Msg.ResetPosition();
        }

        /// <summary>
        /// Voice, card and canvass messages have their own boxes; every other type is shown as
        /// text.
        /// </summary>
        private static UIMessageBoxType BoxType(MessageType type, bool mine)
        {
            switch (type)
            {
                case MessageType.VOICE:
                    return mine ? UIMessageBoxType.MyVoice : UIMessageBoxType.OtherVoice;
                case MessageType.CARD:
                    return mine ? UIMessageBoxType.MyCard : UIMessageBoxType.OtherCard;
                case MessageType.CANVASS:
                    return mine ? UIMessageBoxType.MyCanvass : UIMessageBoxType.OtherCanvass;
                default:
                    return mine ? UIMessageBoxType.MyText : UIMessageBoxType.OtherText;
            }
        }

        /// <summary>
        /// Templates are children of the message table and are hidden so they never show as
        /// messages.
        /// </summary>
        private GameObject Template(string name)
        {
            GameObject go = table_Msg.transform.Find(name).gameObject;
            go.SetActive(false);
            return go;
        }

        private void AddFactory(CSUIMessageBox template)
        {
            // One factory per box type; a later template of the same type replaces the earlier
            // factory.
            factories[template.type] = new CSMessageBoxFactory(template);
        }

        /// <summary>
        /// The gang channel is unset until the game names a family, so the tab's type is forced.
        /// </summary>
        private static CSChannel TabChannel(ChannelType type)
        {
            CSChatManager mgr = CSChatManager.Instance;
            CSChannel channel = type == ChannelType.World ? mgr.WorldChannel : type == ChannelType.Gang ? mgr.GangChannel : mgr.NeighborChannel;
            // This writes the type onto the shared channel object itself, which the red point
            // check in Update also reads.
            channel.ChannelType = type;
            return channel;
        }

        private void OnTab(ChannelType type)
        {
            go_WorldList.SetActive(false);
            // The view follows on a later Update once CurrentChannel differs from the shown
            // channel.
            CSChatManager.Instance.ChangeChannel(TabChannel(type), null, view.ShowTip);
        }

        /// <summary>
        /// The world list shows what is known at once and refreshes when the server answers (at
        /// most every few seconds, see CSChannelController.UpdateWorldChannelState).
        /// </summary>
        private void OnWorldListBtn()
        {
            go_WorldList.SetActive(!go_WorldList.activeSelf);
            if (go_WorldList.activeSelf)
            {
                FillWorldList();
                // FillWorldList runs now with the known channels and again as the success
                // callback.
                CSSingleton<CSChannelController>.Instance.UpdateWorldChannelState(FillWorldList, null);
            }
        }

        private void FillWorldList()
        {
            CSChatManager mgr = CSChatManager.Instance;
            // Loops to the larger of channel count and item count, so missing items are made and
            // surplus ones hidden; 3 channels and 5 items shows 3 and hides 2.
            for (int i = 0; i < Math.Max(mgr.WorldChannels.Count, worldItems.Count); i++)
            {
                // Items are only appended at the end, so at this point i is the index of the next
                // new item.
                if (i == worldItems.Count)
                {
                    GameObject item = GameObject.Instantiate(go_WorldItem);
                    item.transform.SetParent(go_WorldItem.transform.parent, false);
                    // index is copied so each item's click opens its own channel.
                    int index = i;
                    EventDelegate.Add(item.GetComponent<UIButton>().onClick, () => OnWorldItem(index));
                    worldItems.Add(item);
                }
                bool used = i < mgr.WorldChannels.Count;
                worldItems[i].SetActive(used);
                if (used)
                {
                    worldItems[i].transform.Find("Name").GetComponent<UILabel>().text = mgr.WorldChannels[i].ChannelName;
                    // WorldChannelState is read with the same index, so it needs an entry for each
                    // world channel.
                    worldItems[i].transform.Find("State").GetComponent<UILabel>().text = mgr.WorldChannelState[i];
                }
            }
            grid_WorldList.Reposition();
        }

        private void OnWorldItem(int index)
        {
            go_WorldList.SetActive(false);
            CSChatManager.Instance.ChangeChannel(CSChatManager.Instance.WorldChannels[index], null, view.ShowTip);
        }

        /// <summary>
        /// Raised when the world channel list arrives while the world tab is current: joins the
        /// server's default world channel (none when its id is empty). ChangeChannel does not join
        /// the world channel it already holds, so after a new login that one is joined here.
        /// </summary>
        private void OnWorldChannelBack(CSChannel channel)
        {
            if (channel.IsNull())
                return;
            if (channel.ChannelId == CSChatManager.Instance.WorldChannel.ChannelId)
                CSSingleton<CSChannelController>.Instance.JoinChannel(channel, null, view.ShowTip);
            // Both paths end in ChangeChannel, making the default channel current.
            CSChatManager.Instance.ChangeChannel(channel, null, view.ShowTip);
        }

        private void OnSendFail(string msgId, string error)
        {
            view.ShowTip(error);
            // Every shown box with the failed id gets its red point; boxes no longer shown are not
            // touched here.
            foreach (KeyValuePair<CSMessage, CSUIMessageBox> pair in boxes)
            {
                if (pair.Key.MsgId == msgId)
                    pair.Value.ShowRedPoint();
            }
        }

        private void ShowPersonInfo(CSUser user)
        {
            personInfoBox.Show(user);
        }
    }
}
