namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    /// <summary>
    /// Invitation delegate.  Called when an invitation is received.
    /// Parameter shouldAutoAccept is set when the app is in the background
    /// and the popup is not shown when an invitation is received while the app
    /// is in the background.
    /// </summary>
    /// <param name="invitation">Invitation received.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c> should auto accept.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
