namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Saved game request status, used in open, read, write, and commit.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The save request succeeded.
        /// </summary>
        Success = 1,
        /// <summary>
        /// The save timeout error.
        /// </summary>
        TimeoutError = -1,
        /// <summary>
        /// The save internal error.
        /// </summary>
        InternalError = -2,
        /// <summary>
        /// The save authentication error.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// The save bad input error.
        /// </summary>
        BadInputError = -4
    }
}
