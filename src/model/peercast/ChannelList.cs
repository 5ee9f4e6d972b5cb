/*
 * Holds channels as a List of Channel, built either from an ordinary collection or from an XML
 * element whose "channel" children each become one Channel. The broadcastChannelList property
 * filters this list down to the channels whose relay status is BROADCAST.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace pecastarter.model.peercast
{
    /// <summary>
    /// Channelクラスのリストクラス
    /// </summary>
    public class ChannelList : List<Channel>
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChannelList() : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="capacity">リスト容量</param>
        public ChannelList(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="collection">Channelのコレクション</param>
        public ChannelList(IEnumerable<Channel> collection) : base(collection)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="channels">channelsのXElement要素</param>
        public ChannelList(XElement channels) : base()
        {
            // Elements reads only direct children named "channel", so nested or differently named
            // elements are ignored. An element with no such children gives an empty list.
            foreach(XElement channel in channels.Elements("channel"))
            {
                this.Add(new Channel(channel));
            }
        }

        /// <summary>
        /// 配信中チャンネルリストを取得する
        /// </summary>
        public ChannelList broadcastChannelList
        {
            get
            {
                // A new list is built on every read, so it keeps this list's order, and adding to
                // or removing from the result leaves this list unchanged.
                ChannelList broadcastList = new ChannelList();
                //リレーのステータスが配信中のものだけ
                foreach (Channel channel in this)
                {
                    // Only BROADCAST passes, so channels in CONNECT, RECEIVE, IDLE or any other
                    // status are left out.
                    if (channel.relay.status == common.Status.BROADCAST)
                    {
                        broadcastList.Add(channel);
                    }
                }
                return broadcastList;
            }
        }
    }
}
