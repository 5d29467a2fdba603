// Stand-in for the Unity engine's PlayerPrefs: ints kept as key=value lines in a file in the
// working directory, so that they survive the next start.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {

		const string fileName = "PlayerPrefs.txt";

		static Dictionary<string, int> read() {
			Dictionary<string, int> values = new Dictionary<string, int>();
			if(File.Exists(fileName)) {
				foreach(string line in File.ReadAllLines(fileName)) {
					string[] pair = line.Split('=', 2);
					values[pair[0]] = int.Parse(pair[1]);
				}
			}
			return values;
		}

		// A missing key reads 0.
		public static int GetInt(string key) {
			return read().GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> values = read();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> pair in values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(fileName, lines);
		}
	}
}
