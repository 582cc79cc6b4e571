namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Data source used when opening or reading a save.
    /// This indicates from where the save snapshot should
    /// be read/opened.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Wait for the service to connect (if necessary) and
        /// read from the server. If unable to connect to the server,
        /// then falls back on the local cache.
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// Reads the game state from the server, failing if the client
        /// does not have a network connection or is not signed in.
        /// </summary>
        ReadNetworkOnly
    }
}
