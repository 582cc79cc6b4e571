namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The interface to the conflict resolver that is returned as part of the ConflictCallback.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Indicate to the system the result of the merge of the conflict
        /// data.
        /// </summary>
        /// <param name="chosenMetadata">Chosen saved game metadata from the
        ///  original and unmerged.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);

    }
}
