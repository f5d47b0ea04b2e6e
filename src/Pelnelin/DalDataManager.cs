using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Pelnelin
{
	/// <summary>
	/// The saved player data: typed values by key, kept in memory and written to one text file under
	/// Application.persistentDataPath by Save. The file has one "type key value" line a key; an int
	/// list is written as comma-separated ints. The file is read on first use and again by Load.
	/// </summary>
	public static class DalDataManager
	{
		const string FileName = "playerdata.txt";

		static Dictionary<string, object> data;

		static Dictionary<string, object> Data
		{
			get
			{
				if (data == null)
					Load();
				return data;
			}
		}

		static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

		/// <summary>
		/// A missing key, or one stored with another type, gives defaultValue.
		/// </summary>
		static V Get<V>(string key, V defaultValue)
		{
			return Data.TryGetValue(key, out object value) && value is V v ? v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Data[key] = value;

		public static long GetLong(string key, long defaultValue) => Get(key, defaultValue);
		public static void SetLong(string key, long value) => Data[key] = value;

		public static bool GetBool(string key, bool defaultValue) => Get(key, defaultValue);
		public static void SetBool(string key, bool value) => Data[key] = value;

		/// <summary>
		/// Returns the stored list itself, so changes made to it are kept (and saved by the next Save).
		/// A missing list is created empty and stored.
		/// </summary>
		public static List<int> GetIntList(string key)
		{
			List<int> list = Get<List<int>>(key, null);
			if (list == null)
			{
				list = new List<int>();
				Data[key] = list;
			}
			return list;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, Dump());
		}

		/// <summary>
		/// Replaces the data in memory with the file's; with no file the data starts empty.
		/// </summary>
		public static void Load()
		{
			data = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return;

			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split(' ', 3);
				if (parts.Length < 3)
					continue;

				string key = parts[1], value = parts[2];
				switch (parts[0])
				{
					case "int":
						data[key] = int.Parse(value, CultureInfo.InvariantCulture);
						break;
					case "long":
						data[key] = long.Parse(value, CultureInfo.InvariantCulture);
						break;
					case "bool":
						data[key] = bool.Parse(value);
						break;
					case "intlist":
						List<int> list = new List<int>();
						foreach (string item in value.Split(',', System.StringSplitOptions.RemoveEmptyEntries))
							list.Add(int.Parse(item, CultureInfo.InvariantCulture));
						data[key] = list;
						break;
				}
			}
		}

		/// <summary>
		/// Clears every key in memory; the file keeps its data until the next Save.
		/// </summary>
		public static void Reset()
		{
			data = new Dictionary<string, object>();
		}

		/// <summary>
		/// Every key and value, one "type key value" line each, as Save writes them.
		/// </summary>
		public static string Dump()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Data)
			{
				string type, value;
				switch (pair.Value)
				{
					case int i:
						type = "int";
						value = i.ToString(CultureInfo.InvariantCulture);
						break;
					case long l:
						type = "long";
						value = l.ToString(CultureInfo.InvariantCulture);
						break;
					case bool b:
						type = "bool";
						value = b.ToString();
						break;
					default:
						type = "intlist";
						value = string.Join(",", (List<int>)pair.Value);
						break;
				}
				sb.Append(type).Append(' ').Append(pair.Key).Append(' ').Append(value).Append('\n');
			}
			return sb.ToString();
		}
	}
}
