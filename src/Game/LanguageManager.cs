/*
 * Serves localized strings for the current language from XML text assets under
 * Resources/Languages, loaded on the first lookup and cached per language code. One lazily created
 * instance is shared. TextLocalization components register with it, and setting Language calls
 * UpdateText on every registered one; each reads back through the indexer, which loads the new
 * language if needed.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using Game.Xml;

namespace Game
{
    public class LanguageManager
    {
        private const string DefaultLanguage = "en";

        /// <summary>
        /// Key-to-text table for one language. The getter returns an empty string for an unknown
        /// key. The setter overwrites, so when a file has duplicate record names, the last value
        /// read wins.
        /// </summary>
        private class Translations
        {
            private IDictionary<string, string> values = new Dictionary<string, string>();

            public Translations()
            {
            }

            public string this[string key]
            {
                get
                {
                    if (values.ContainsKey(key))
                    {
                        return values[key];
                    }

                    return string.Empty;
                }

                set
                {
                    if (!values.ContainsKey(key))
                    {
                        values.Add(key, value);
                    }
                    else
                    {
                        values[key] = value;
                    }
                }
            }
        }

        private string language = DefaultLanguage;
        public string Language
        {
            get
            {
                return language;
            }

            set
            {
                language = value;
                Update();
            }
        }

        private string directory = "Languages";

        /// <summary>
        /// Declared volatile for the double-checked lock in GetInstance, so a thread that sees a
        /// non-null reference sees a constructed object, and only one instance gets created.
        /// </summary>
        private static volatile LanguageManager langMgr;

        private HashSet<TextLocalization> textToUpdate = new HashSet<TextLocalization>();
        private IDictionary<string, Translations> languages = new Dictionary<string, Translations>();

        private LanguageManager()
        {
        }

        private static object mutex = new object();

        private void Update()
        {
            foreach (var localization in textToUpdate)
            {
                localization.UpdateText();
            }
        }

        private void LoadLanguage(string lang)
        {
            XmlSerializer xmlSerialize = new XmlSerializer(typeof(LanguageRoot));
            // The path has the form Languages/Language.en. When the requested language has no
            // file, the default file is read, but its records are still stored under the requested
            // code. Later lookups for that code therefore return the default texts without
            // reloading.
            var textAsset = Resources.Load(directory + "/Language." + lang) as TextAsset;
            if (textAsset == null)
            {
                textAsset = Resources.Load(directory + "/Language." + DefaultLanguage) as TextAsset;
            }

            System.IO.MemoryStream stream = new System.IO.MemoryStream(textAsset.bytes);
            LanguageRoot root = xmlSerialize.Deserialize(stream) as LanguageRoot;

            foreach (LanguageRecord record in root.DataSet)
            {
                Translations translations = null;
                // A table is created only when a record arrives. A file with no records therefore
                // leaves the language unregistered, and the next lookup loads it again.
                if (!languages.TryGetValue(lang, out translations))
                {
                    translations = new Translations();
                    languages.Add(lang, translations);
                }

                translations[record.name] = record.value;
            }
        }

        public void RegisterTextLocalization(TextLocalization localization)
        {
            textToUpdate.Add(localization);
        }

        public void UnregisterAll()
        {
            textToUpdate.Clear();
        }

        public string this[string key]
        {
            get
            {
                if (!languages.ContainsKey(language))
                {
                    LoadLanguage(language);
                }

                // Checked again because LoadLanguage may add nothing; in that case every key
                // yields an empty string.
                if (languages.ContainsKey(language))
                {
                    return languages[language][key];
                }

                return string.Empty;
            }
        }

        public static LanguageManager GetInstance()
        {
            if (langMgr == null)
            {
                lock (mutex)
                {
                    if (langMgr == null)
                    {
                        langMgr = new LanguageManager();
                    }
                }
            }

            return langMgr;
        }
    }
}
