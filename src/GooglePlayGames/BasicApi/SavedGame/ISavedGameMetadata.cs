using System;

namespace GooglePlayGames.BasicApi.SavedGame
{

    /// <summary>
    /// Interface to saved game meta data. Not all values are present - some
    /// may be undefined if not explicitly set by the application.
    /// Note: these are immutable as snapshots of the underlying data on the
    ///       server and may not reflect the current value on the server.
    /// </summary>
    public interface ISavedGameMetadata
    {

        /// <summary>
        /// Gets a value indicating whether this <see cref="GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata"/> is open.
        /// </summary>
        /// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename for this save data.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the description of the save.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the cover image URL.
        /// </summary>
        /// <value>The cover image URL.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time played.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the time saved game was last modified (played) on.
        /// </summary>
        /// <value>The last modified date and time.</value>
        DateTime LastModifiedTimestamp { get; }   
    }
}
