namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Match delegate. For use with RTMP (Realtime) and TBMP (TurnBased).
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
