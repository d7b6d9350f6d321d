namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where to read data from.  Desired DataSource is passed into
    /// ILocalUser.LoadFriends(DataSource, callback) when loading
    /// data.
    /// </summary>
    /// <remarks> For example, when loading friends, use
    /// GooglePlayGames.BasicApi.DataSource.ReadNetworkOnly to force the query to server,
    /// or GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork to return data
    /// from cache if available to save a round-trip, and fall back
    /// to the network query if the data is not available.</remarks>
    public enum DataSource
    {
        /// <summary>
        /// The explicit 0 makes ReadCacheOrNetwork the default, and ReadNetworkOnly follows as 1.
        /// Keep this order wherever the values are stored.
        /// </summary>
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly
    }
}
