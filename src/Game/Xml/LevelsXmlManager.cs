/*
 * Loads a level catalogue from a text asset in Resources with XmlSerializer and indexes it by
 * theme name. The classes above LevelXmlManager mirror the XML layout: fields marked XmlAttribute
 * map to attributes, and the other fields map to child elements. Read must run before Levels,
 * Themes, GetNextAssociatedLevel or the lookups return anything useful. It fills the theme list
 * and the two theme-keyed dictionaries from the deserialized tree.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

namespace Game.Xml
{
	[XmlRootAttribute ("Levels", IsNullable = false)]
	public class Levels
	{
		public Player Player;
		public List<LevelTheme> LevelThemes;
		public DefaultResolution DefaultResolution;
		public List<LevelLoadOrder> LevelLoadOrders;
	}
	
	public class Player
	{
		[XmlAttribute]
		public string wayPointPrefab;
	}

	public class SoundTrack
	{
		[XmlAttribute]
		public string clip;
	}
	
	public class LevelTheme
	{
		[XmlAttribute]
		public string name;
		[XmlAttribute]
		public string objectResource;
		[XmlAttribute]
		public string pictureResource;
		[XmlAttribute]
		public string lockedPicture;
		[XmlAttribute]
		public string backgroundPicture;
		[XmlAttribute]
		public string picture;
		[XmlAttribute]
		public string prefab;
		
		public List<SoundTrack> SoundTracks;
		public List<Level> Levels;
	}
	
	public class DefaultResolution
	{
		[XmlAttribute]
		public int width;
		[XmlAttribute]
		public int height;
	}
	
	public class Level
	{
		[XmlAttribute]
		public string name;
		[XmlAttribute]
		public string scene;
		[XmlAttribute]
		public float goodLevelTime;
		[XmlAttribute]
		public string leaderboardId;
	}
	
	public class LevelLoadOrder
	{
		[XmlAttribute]
		public string currentScene;
		[XmlAttribute]
		public string nextScene;
	}
	
	public class LevelXmlManager
	{
		string xmlFile;
		Levels levels;
		/// <summary>
		/// A later theme with the same name replaces the earlier one in the dictionaries, but both
		/// stay in this list.
		/// </summary>
		IList<LevelTheme> themes = new List<LevelTheme>();
		IDictionary<string, IList<Level>> themeLevels = new Dictionary<string, IList<Level>>();
		IDictionary<string, IList<SoundTrack>> themeSoundTracks = new Dictionary<string, IList<SoundTrack>>();
		
		public LevelXmlManager(string resourceFile)
		{
			xmlFile = resourceFile;
		}
		
		public Levels Levels
		{
			get { return levels; }
		}
		
		public IList<LevelTheme> Themes
		{
			get { return themes; }
		}
		
		public string GetNextAssociatedLevel(string level)
		{
			string res = null;
			// Returns the nextScene of the first entry whose currentScene matches, or null if none
			// does; this needs Read to have set levels.
			foreach (LevelLoadOrder levelLoadOrder in levels.LevelLoadOrders)
			{
				if (levelLoadOrder.currentScene == level)
				{
					res = levelLoadOrder.nextScene;
					break;
				}
			}
			
			return res;
		}
		
		public void Read()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Levels));
			
			// The resource must exist as a TextAsset, named by its path under Resources without
			// the extension.
			TextAsset textAsset = Resources.Load(xmlFile) as TextAsset;
			MemoryStream stream = new MemoryStream(textAsset.bytes);
			
			levels = serializer.Deserialize(stream) as Levels;
			
			// When the file has no LevelThemes element, the themes and dictionaries stay empty.
			if (levels != null && levels.LevelThemes != null)
			{
				foreach (LevelTheme levelTheme in levels.LevelThemes)
				{
					themes.Add(levelTheme);
					themeLevels[levelTheme.name] = levelTheme.Levels;
					themeSoundTracks[levelTheme.name] = levelTheme.SoundTracks;
				}
			}
		}
		
		public IList<SoundTrack> GetSountTrack (string theme)
		{
			IList<SoundTrack> res;
			// TryGetValue leaves res null for an unknown theme, so callers get null rather than an
			// exception.
			themeSoundTracks.TryGetValue(theme, out res);
			return res;
		}
		
		public IList<Level> GetThemeLevels(string theme)
		{
			IList<Level> res;
			themeLevels.TryGetValue(theme, out res);
			return res;
		}
	
	}
}
