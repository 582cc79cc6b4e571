namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Strategy used to resolve a conflict between two versions of a saved game.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Use whichever snapshot has the longest playtime.  This is the
        /// default value for backwards compatibility.
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// Uses the original (server-side) version as the merge result.
        /// </summary>
        UseOriginal,

        /// <summary>
        /// Uses the unmerged (user version) as the merge result.
        /// </summary>
        UseUnmerged
    }
}
