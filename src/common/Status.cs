namespace pecastarter.common
{
    public enum Status
    {
        /// <summary>
        /// The names are PeerCast's relay status texts; Channel.Relay parses them by name.
        /// </summary>
        BROADCAST, CLOSE, CONNECT, ERROR, IDLE, RECEIVE, SEARCH
    }
}
