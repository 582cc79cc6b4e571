/*
 * Delegate for reporting progress on an id, with a bool result passed back through a callback.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(string id, double progress,
                                          Action<bool> callback);
}
