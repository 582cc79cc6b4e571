/*
 * Loads level and theme definitions once from the "Levels" XML through LevelXmlManager and serves
 * them from a lazily created, process-wide singleton. The constructor reads the file and makes the
 * first theme current. Properties and lookups then query the parsed themes, levels and default
 * resolution. Star ratings compare a level's saved time with its goodLevelTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Xml;
using UnityEngine;

namespace Game
{
    public class LevelGameManager
    {
        LevelXmlManager xmlManager;
        string currentTheme;

        #region _Single_Pattern_

        /// <summary>
        /// Private, so instances come only from GetInstance. It assumes the XML lists at least one
        /// theme, because the first theme's name becomes the current theme.
        /// </summary>
        LevelGameManager()
        {
            xmlManager = new LevelXmlManager("Levels");
            xmlManager.Read();
            currentTheme = xmlManager.Themes[0].name;
        }

        private static volatile LevelGameManager levelMgr;
        private static object mutex = new object();

        #endregion

        /// <summary>
        /// Scale factor from the design resolution to the real screen. It takes the smaller axis
        /// ratio so content fits both ways: a 1280x720 design on a 1920x1200 screen gives min(1.5,
        /// 1.667) = 1.5.
        /// </summary>
        public float ScreenDiff
        {
            get
            {
                float w = (float)Screen.width / levelMgr.Width;
                float h = (float)Screen.height / levelMgr.Height;
                return Math.Min(w, h);
            }
        }

        public string CurrentTheme
        {
            get { return currentTheme; }
            set { currentTheme = value; }
        }

        public IList<LevelTheme> LevelThemes
        {
            get { return xmlManager.Themes; }
        }

        public int Width
        {
            get{ return xmlManager.Levels.DefaultResolution.width; }
        }

        public int Height
        {
            get { return xmlManager.Levels.DefaultResolution.height; }
        }

        public string PlayerWayPointPrefab
        {
            get { return xmlManager.Levels.Player.wayPointPrefab; }
        }

        /// <summary>
        /// Scene that the XML manager associates with the currently loaded scene as the next one.
        /// </summary>
        public string NextScene
        {
            get
            {
                return xmlManager.GetNextAssociatedLevel(Application.loadedLevelName);
            }
        }

        /// <summary>
        /// Checks only the current theme's list. It is true when level matches the first entry's
        /// scene or name, and false for an empty or null list.
        /// </summary>
        public bool IsFirstLevelOfTheme(string level)
        {
            bool result = false;
            var levels = GetThemeLevels(CurrentTheme);
            if (levels != null && levels.Count > 0)
            {
                if (levels[0].scene == level || levels[0].name == level)
                    result = true;
            }
            return result;
        }

        public bool IsFirstTheme(string theme)
        {
            bool result = false;
            if (LevelThemes != null && LevelThemes.Count > 0)
            {
                result = LevelThemes[0].name == theme;
            }
            return result;
        }

        /// <summary>
        /// Linear search that returns the first theme with a matching name, or null.
        /// </summary>
        public LevelTheme GetLevelTheme(string theme)
        {
            LevelTheme res = null;
            foreach (LevelTheme t in this.xmlManager.Themes)
            {
                if (t.name == theme)
                {
                    res = t;
                    break;
                }
            }

            return res;
        }

        public IList<SoundTrack> GetThemeSoundTracks(string theme)
        {
            return this.xmlManager.GetSountTrack(theme);
        }

        public IList<Level> GetThemeLevels(string theme)
        {
            return this.xmlManager.GetThemeLevels(theme);
        }

        /// <summary>
        /// Returns the first level in the theme whose name, not scene, matches, or null.
        /// </summary>
        public Level GetThemeLevel(string theme, string level)
        {
            Level res = null;
            foreach (Level l in this.xmlManager.GetThemeLevels(theme))
            {
                if (l.name == level)
                {
                    res = l;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Searches the themes in order and returns the first level whose scene matches, or null
        /// when no theme holds it.
        /// </summary>
        public Level GetLevelFromScene(string scene)
        {
            foreach (LevelTheme theme in LevelThemes)
            {
                foreach (Level level in theme.Levels)
                {
                    if (level.scene == scene)
                        return level;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 for a scene that belongs to no theme.
        /// </summary>
        public int GetStarsForScene(string scene, float levelTimeValue, int maxStars)
        {
            int res = 0;
            var level = this.GetLevelFromScene(scene);
            if (level != null)
            {
                res = GetStars(levelTimeValue, level.goodLevelTime, maxStars);
            }
            return res;
        }

        public int GetStarsForScene(string scene, int maxStars)
        {
            // A level with no time yet (Saves gives -1) has no stars.
            float time = Saves.GetLevelTime(scene);
            return time > -1 ? GetStarsForScene(scene, time, maxStars) : 0;
        }

        /// <summary>
        /// Double-checked locking. The outer test skips the lock once the manager exists, and the
        /// inner test stops two threads that both passed the outer test from each building one.
        /// </summary>
        public static LevelGameManager GetInstance()
        {
            if (levelMgr == null)
            {
                lock (mutex)
                {
                    if (levelMgr == null)
                    {
                        levelMgr = new LevelGameManager();
                    }
                }
            }
            return levelMgr;
        }
        
        /// <summary>
        /// Each goodLevelTime / maxStars seconds over the good time costs a star, and each such
        /// span under it earns one, clamped to 0..maxStars. With 3 stars and a good time of 30, 40
        /// s gives 3 - 10/10 = 2 and 20 s gives 4, clamped to 3. Math.Round rounds halves to even,
        /// so 35 s gives 2.5, which becomes 2.
        /// </summary>
        public static int GetStars(float levelTimeValue, float goodLevelTime, int maxStars)
        {
            int res = (int)Math.Round(maxStars - (levelTimeValue - goodLevelTime) /
                (goodLevelTime / maxStars));
            return Math.Min(Math.Max(res, 0), maxStars);
            
        }
    }
}
