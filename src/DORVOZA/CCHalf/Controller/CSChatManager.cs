/*
 * Keeps the chat channel state for the current user: the world, gang and neighbor channels, the
 * selected channel, and the list of world channels with a tip string for each. Init builds the
 * current user and subscribes to disconnect and chat-button events; a disconnect clears the world
 * lists and puts placeholder world and neighbor channels back. SetWorldChannel rebuilds the world
 * list from server data and picks the server's default channel. ChangeChannel either joins a new
 * world channel through CSChannelController or switches directly. OpenOrCloseChannel shields or
 * reopens all three channels at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DORVOZA.Common;
using DORVOZA.Common.Login;
using DORVOZA.CCHalf.Model;
using DORVOZA.CCHalf.Util;
using DORVOZA.Common.HttpRequest;
using DORVOZA.Common.Network;

namespace DORVOZA.CCHalf.Controller
{
    public class CSChatManager : CSSingleton<CSChatManager>
    {
        public CSUser CurrentUser
        {
            get { return m_currentUser; }
        }

        /// <summary>
        /// Starts as a world channel with no id or name; joining a world channel overwrites its
        /// fields in place, and the other ChangeChannel paths replace the reference.
        /// </summary>
        private CSChannel m_currentChannel = new CSChannel(ChannelType.World, null, null);

        public CSChannel CurrentChannel
        {
            get { return m_currentChannel; }
            set { m_currentChannel = value; }
        }

        private CSUser m_currentUser;

        private List<CSChannel> m_worldChannels = new List<CSChannel>();
        /// <summary>
        /// Holds each world channel's Tips at the same index as m_worldChannels, so both lists are
        /// cleared and refilled together.
        /// </summary>
        private List<string> m_worldChannelState = new List<string>();

        public CSChannel WorldChannel
        {
            get { return m_worldChannel; }
        }

        public List<CSChannel> WorldChannels
        {
            get { return m_worldChannels; }
        }

        public List<string> WorldChannelState
        {
            get { return m_worldChannelState; }
        }

        /// <summary>
        /// Placeholder with a null id; ChangeChannel compares ids against this, so any world
        /// channel that has an id counts as different until one is joined.
        /// </summary>
        private CSChannel m_worldChannel = new CSChannel(ChannelType.World, null, "请选择频道");
        private CSChannel m_gangChannel;
        private CSChannel m_neighborChannel = new CSChannel(ChannelType.Neighbor,null,"nullneighbor");

        public CSChannel GangChannel
        {
            get { return m_gangChannel; }
        }

        public CSChannel NeighborChannel
        {
            get { return m_neighborChannel; }
        }

        public enum ChannelNum
        {
            Hot = 0,//过热
            Noise = 1,//喧闹
            Quiet = 2,//冷静

        }


        /// <summary>
        /// True while channels are shielded; OpenOrCloseChannel checks it so that a repeated
        /// request for the same state sends nothing.
        /// </summary>
        private bool isShieldChannel = false;
        private bool m_isChatSystemOpen = false;
        public bool IsChatSystemOpen
        {
            get { return m_isChatSystemOpen; }
        }

        public bool isInMainView = false;

        public override void Init()
        {
            m_currentUser = new CSUser();
            m_currentUser._User = Userself.Instance;
            LoginManager.Instance.Disconnect += OnDisconnect;
            CSEventDispatcher.AddEventListener<bool>("ChatSystemButtonClickEvent", OnChatSystemButtonClick);
        }

        /// <summary>
        /// Assigns new placeholder objects rather than mutating the old ones, so references taken
        /// earlier keep their old values; the current and gang channels are left as they were.
        /// </summary>
        private void OnDisconnect()
        {
            m_worldChannels.Clear();
            m_worldChannelState.Clear();
            m_worldChannel = new CSChannel(ChannelType.World, null, "请选择频道");
            m_neighborChannel = new CSChannel(ChannelType.Neighbor,null,"nullneighbor");
        }

        private void OnChatSystemButtonClick(bool isOpen)
        {
            m_isChatSystemOpen = isOpen;
        }

        public void SetGangChannel(string gangID, string gangName)
        {
            SystemLog.Debug("修改帮派 id = " + gangID + " name = " + gangName);
            m_gangChannel = new CSChannel(ChannelType.Gang, gangID, gangName);
            // If the gang channel is the one selected, the selection moves to the new gang object
            // so it does not keep pointing at the old gang.
            if (m_currentChannel.ChannelType == ChannelType.Gang)
                m_currentChannel = m_gangChannel;
        }

        /// <summary>
        /// Returns the channel whose id equals data.Topic; if more than one matches, the last wins,
        /// and if none matches the result is a fresh world channel with a null id. When
        /// ShouldChangeWorldChannel is false the lists are still rebuilt but m_worldChannel is
        /// untouched.
        /// </summary>
        public CSChannel SetWorldChannel(GetWorldChannel2C data,bool ShouldChangeWorldChannel = true)
        {
            CSChannel ret = new CSChannel(ChannelType.World, null, null);
            m_worldChannelState.Clear();
            m_worldChannels.Clear();
            foreach (GetWorldChannel2C.ChannelInfo channel in data.List)
            {
                m_worldChannelState.Add(channel.Tips);
                CSChannel channel_ = new CSChannel(ChannelType.World, channel.ChannelId, channel.Name);
                m_worldChannels.Add(channel_);
                if (data.Topic == channel.ChannelId)//是默认
                {
                    if (ShouldChangeWorldChannel)
                        m_worldChannel = channel_;
                    ret = channel_;
                }
            }
            return ret;
        }

        /// <summary>
        /// Mutates the existing object instead of replacing it, so any holder of the same reference
        /// also sees the reset.
        /// </summary>
        public void ResetWorldChannel()
        {
            m_worldChannel.ChannelType = ChannelType.World;
            m_worldChannel.ChannelId = null;
            m_worldChannel.ChannelName = "请选择频道";
        }

        public void SetNeighborChannel(CSChannel channel)
        {
            m_neighborChannel = channel;
            if (m_currentChannel.ChannelType == ChannelType.Neighbor)
                m_currentChannel = channel;
        }

        /// <summary>
        /// Three paths: a world channel whose id differs from the joined one is joined
        /// asynchronously; a channel with an id that is already joined, or is not a world channel,
        /// switches at once; a channel without an id joins the default world or nearby channel. In
        /// the synchronous paths onDone runs before m_currentChannel is assigned, so callbacks
        /// still see the old CurrentChannel.
        /// </summary>
        public void ChangeChannel(CSChannel channel, Action<CSChannel> onDone, Action<string> onFail)
        {
            if(!string.IsNullOrEmpty(channel.ChannelId)) //如果有配置频道id
            {
                if (channel.ChannelType == ChannelType.World && channel.ChannelId != WorldChannel.ChannelId)
                {
                    Action<CSChannel> onChannelChanged = delegate(CSChannel c)
                    {
                        // The sign-out happens only after the join succeeds; if the join fails,
                        // onFail runs and neither the world channel nor the current channel
                        // changes.
                        CSSingleton<CSChannelController>.Instance.SignOutChannel(m_worldChannel);
                        m_worldChannel = c;
                        // Copies the fields so that m_currentChannel keeps its identity and does
                        // not alias m_worldChannel.
                        m_currentChannel.ChannelType = c.ChannelType;
                        m_currentChannel.ChannelId = c.ChannelId;
                        m_currentChannel.ChannelName = c.ChannelName;
                        if (onDone != null)
                            onDone(c);
                    };
                    CSSingleton<CSChannelController>.Instance.JoinChannel(channel, onChannelChanged, onFail);
                    // The early return skips the assignment at the end; the current channel is
                    // updated only in the success callback.
                    return;
                }
                else
                {
                    if (onDone != null)
                        onDone(channel);
                }
            }
            else
            {
                if (channel.ChannelType == ChannelType.World)
                    CSSingleton<CSChannelController>.Instance.JoinWorldChannel();
                else if (channel.ChannelType == ChannelType.Neighbor)
                    CSSingleton<CSChannelController>.Instance.JoinNearByChannel();
                if (onDone != null)
                    onDone(channel);
            }
            m_currentChannel = channel;
        }

        public void OpenOrCloseChannel(bool isOpen)
        {
            // The request is skipped when it matches the current state. Example: if nothing is
            // shielded (false), calling with true returns at once; calling with false sets the
            // flag to true and sends Shield.
            if (isOpen != isShieldChannel)
                return;

            isShieldChannel = !isOpen;
            var type = isOpen ? StateType.Open : StateType.Shield;
            // Sends one request per channel id: world, gang and neighbor.
            CSChannelController.Instance.ShieldChannel(m_worldChannel.ChannelId, type);
            CSChannelController.Instance.ShieldChannel(m_gangChannel.ChannelId, type);
            CSChannelController.Instance.ShieldChannel(m_neighborChannel.ChannelId, type);
        }

        public void IsInMainView(bool flag)
        {
            isInMainView = flag;
        }

    }
}
