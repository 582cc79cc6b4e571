namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Select UI status, used in the Select UI for Saved Games
    /// which has a different set of possible values than the
    /// async API (state 3 is not used).
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// The saved game was selected.
        /// </summary>
        SavedGameSelected = 1,
        /// <summary>
        /// The user closed the UI.
        /// </summary>
        UserClosedUI = 2,
        /// <summary>
        /// The internal error
        /// </summary>
        InternalError = -1,
        /// <summary>
        /// The timeout error
        /// </summary>
        TimeoutError = -2,
        /// <summary>
        /// The authentication error
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// The bad input error
        /// </summary>
        BadInputError = -4
    }
}
