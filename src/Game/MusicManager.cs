/*
 * Keeps a shuffled playlist of music resource paths and hands out one loaded AudioClip at a time.
 * The paths come either from a theme's soundtracks, read through LevelGameManager, or from an
 * explicit list. Both rebuild the shuffled index order and set an enumerator on its first entry,
 * which GetNextSoundTrack walks and wraps. The previously returned clip is unloaded before the
 * next one loads.
 */
using System.Collections.Generic;
using Game.Xml;
using UnityEngine;

namespace Game
{
    public class MusicManager
    {
        #region _Single_Pattern_

        public MusicManager()
        {
            
        }

        private static volatile MusicManager musicMgr;
        private static object mutex = new object();

        #endregion

        List<string> clips = new List<string>();
        List<int> playList = new List<int>();
        /// <summary>
        /// Set on the index of the track to load next; it is null until a playlist has been set.
        /// </summary>
        IEnumerator<int> playListEnumerator;
        string lastLoadedTheme;
        AudioClip lastClip;

        public AudioClip GetNextSoundTrack()
        {
            if (playListEnumerator != null)
            {
                // unload the track
                if (lastClip != null)
                {
                    Resources.UnloadAsset(lastClip);
                }

                lastClip = Resources.Load(clips[playListEnumerator.Current]) as AudioClip;
                // At the end, the same order restarts instead of being reshuffled.
                if (!playListEnumerator.MoveNext())
                {
                    playListEnumerator = playList.GetEnumerator();
                    playListEnumerator.MoveNext();
                }

                return lastClip;
            }
            return null;
        }

        /// <summary>
        /// Records the index RandomUtils picks between from and to, then recurses on [from, mid)
        /// and [mid + 1, to); empty ranges end the recursion. With 4 clips, picks of 2, 0, 1 and 3
        /// give the order 2, 0, 1, 3.
        /// </summary>
        void GenerateRandomPlayList(int from, int to)
        {
            if (from > to || from == to)
                return;

            int mid = RandomUtils.RandomRange(from, to);
            playList.Add(mid);

            if (mid > from)
                GenerateRandomPlayList(from, mid);

            if (mid < to)
                GenerateRandomPlayList(mid + 1, to);
        }

        void GenerateRandomPlayList()
        {
            playList.Clear();
            GenerateRandomPlayList(0, clips.Count);
            playListEnumerator = playList.GetEnumerator();
            playListEnumerator.MoveNext();
        }

        public void SetPlayList(IList<string> filesToPlay)
        {
            // Cleared so that a later LoadTheme call reloads, even for the theme that was loaded
            // last.
            lastLoadedTheme = null;
            clips.Clear();
            clips.AddRange(filesToPlay);
            GenerateRandomPlayList();
        }

        public void LoadTheme(string theme)
        {
            // Loading the same theme again keeps the current playlist and position instead of
            // reshuffling.
            if (lastLoadedTheme == theme)
                return;

            lastLoadedTheme = theme;

            clips.Clear();
            foreach (SoundTrack track in LevelGameManager.GetInstance().GetThemeSoundTracks(theme) )
            {
                clips.Add(track.clip);
            }
            GenerateRandomPlayList();
        }

        public static MusicManager GetInstance()
        {
            if (musicMgr == null)
            {
                lock (mutex)
                {
                    if (musicMgr == null)
                    {
                        musicMgr = new MusicManager();
                    }
                }
            }
            return musicMgr;
        }
    }
}
