// Stand-in for the encrypted player prefs plug-in: values are kept in memory and WriteToDisk saves
// them, unencrypted, to a file in Application.persistentDataPath, read back at the first use of the
// next run.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class EncPlayerPrefs
{
	private static Dictionary<string,int> values = null;

	private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

	private static Dictionary<string,int> Values()
	{
		if(values == null)
		{
			values = new Dictionary<string,int>();
			if(File.Exists(FilePath))
			{
				foreach(string line in File.ReadAllLines(FilePath))
				{
					string[] pair = line.Split('=');
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
		}
		return values;
	}

	public static int GetInt(string key, int defaultValue)
	{
		int value;
		return Values().TryGetValue(key, out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		Values()[key] = value;
	}

	public static void WriteToDisk()
	{
		File.WriteAllLines(FilePath, Values().Select(pair => pair.Key + "=" + pair.Value));
	}
}
