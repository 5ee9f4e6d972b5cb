namespace pecastarter.common
{
    public enum Status
    {
        /// <summary>
        /// The order gives the integer values, so changing it changes the broadcast check in
        /// ChannelList.
        /// </summary>
        BROADCAST, CLOSE, CONNECT, ERROR, IDLE, RECEIVE, SEARCH
    }
}
