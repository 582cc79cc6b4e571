namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Callback invoked when two versions of a saved game are in conflict.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver,
                                          ISavedGameMetadata original,
                                          byte[] originalData,
                                          ISavedGameMetadata unmerged,
                                          byte[] unmergedData);
}
