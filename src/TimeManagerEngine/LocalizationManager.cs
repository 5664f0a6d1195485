/*
 * Texts by key from StreamingAssets/Localization/strings.txt: one key, a tab and its text a line
 * ("\n" in a text is a line break). A key without a text answers itself.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TimeManagerEngine
{
	public static class LocalizationManager
	{
		static Dictionary<string, string> strings;

		public static string GetLocalizedString (string key)
		{
			if (strings == null)
			{
				Load();
			}
			string text;
			return key != null && strings.TryGetValue(key, out text) ? text : key;
		}

		static void Load ()
		{
			strings = new Dictionary<string, string>();
			var path = Path.Combine(Path.Combine(Application.streamingAssetsPath, "Localization"), "strings.txt");
			if (!File.Exists(path))
			{
				return;
			}
			foreach (var line in File.ReadAllLines(path))
			{
				var tab = line.IndexOf('\t');
				if (tab > 0)
				{
					strings[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
				}
			}
		}
	}
}
