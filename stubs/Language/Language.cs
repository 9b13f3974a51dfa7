// Stand-in for the localisation package's Language class: English only, read from Languages/English.txt (key=value lines) beside the program.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
	static Dictionary<string, string> strings;

	public static string Get (string key)
	{
		if (strings == null)
			strings = Load (Path.Combine (AppContext.BaseDirectory, "Languages", "English.txt"));
		string value;
		return strings.TryGetValue (key, out value) ? value : key;
	}

	static Dictionary<string, string> Load (string path)
	{
		Dictionary<string, string> d = new Dictionary<string, string> ();
		if (!File.Exists (path))
			return d;
		foreach (string line in File.ReadAllLines (path)) {
			int eq = line.IndexOf ('=');
			if (eq > 0)
				d[line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Trim ();
		}
		return d;
	}
}
