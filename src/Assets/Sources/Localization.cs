/*
 * Provides English or Russian UI strings from an XML resource that is loaded lazily on the first
 * Text call. The current language lives in a static field and is saved to PlayerPrefs whenever it
 * is switched.
 */
using System.Xml;
using UnityEngine;
using sources = Assets.Sources;
namespace Assets.Sources
{
    /**
     * Локализация на русский и английский языки.
     * Фразы для перевода хранятся в xml-файле.
     **/
    public static class Localization
    {
        public enum LangType
        {
            en,
            ru
        }

        private const string languagesFileName = "local";
        private static readonly XmlDocument root = new XmlDocument();
        /// <summary>
        /// Read when the class is first used; an unsaved preference gives 0, which is en.
        /// </summary>
        public static LangType CurLanguage = (LangType)PlayerPrefs.GetInt(Options.LANGUAGE);
        private static bool isLoaded = false;
        /**
		 * Открывает xml-файл из папки Resources.
		 * */
        private static void load()
        {
            TextAsset textFile = (TextAsset)Resources.Load(languagesFileName);
            root.LoadXml(textFile.text);
            var settings = root.SelectSingleNode("Settings/meta/language");
            var lang = settings.InnerText;
            // On a mismatch isLoaded stays false, so the next Text call loads the file again.
            if (lang != "Multilingual")
            {
                Debug.LogError("Lang file is wrong");
                return;
            }
            else
            {
                isLoaded = true;
            }

        }

        /**
		 * Лпределяет язык перевода, возвращает перевод.
		 * */
        public static string Text(string levelName, string id)
        {
            if (!isLoaded)
            {
                load();
            }
            // Selects group by id, then string by id, then the text whose lang equals the enum
            // name, e.g. Options, SFX, en; a missing node returns the fallback text.
            string xPath = "Settings/group[@id='" + levelName + "']/string[@id='" + id + "']/text[@lang='" + CurLanguage.ToString() + "']";
            XmlNode xml = root.SelectSingleNode(xPath);
            if (xml != null)
            {
                return xml.InnerText;
            }
            else
            {
                return "Not been translated";
            }
        }

        /**
		 * Меняет язык.
		 */
        public static void ChangeLang()
        {
            // Flips between the two enum values and stores 1 for ru and 0 for en.
            CurLanguage = (LangType)(CurLanguage == 0 ? 1 : 0);
            PlayerPrefs.SetInt(Options.LANGUAGE, CurLanguage == LangType.ru ? 1 : 0);
        }
    }
}
