/*
 * The English text asset in Resources is loaded lazily into a dictionary that maps keys to text,
 * one key=value pair per line, and GetValue serves lookups from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
	{
		private const string chinese = "Chinese";
		private const string english = "English";
		public const string language = english;
		private static LocalizationManager _instance=null;
		private Dictionary<string, string> dic = new Dictionary<string, string> ();
		public LocalizationManager ()
		{
			TextAsset textAsset = Resources.Load<TextAsset> (english);
			string textString = textAsset.text;
			// Lines without '=' are skipped, text after a second '=' is dropped, a duplicate key
			// makes Add throw, and a CRLF file leaves '\r' at the end of each value.
			string[] item = textString.Split ('\n');
			foreach (var line in item) 
			{
				if (line == null) {
					continue;
				}

				var lineData=line.Split('=');
				if (lineData.Length < 2) {
					continue;
				}
				dic.Add(lineData[0],lineData[1]);
			}

		}
		public static LocalizationManager GetInstance
		{
			get{ 
				if (_instance == null) {
					_instance = new LocalizationManager ();
				}
				return _instance;
			}
		}

		public string GetValue(string key)
		{
			// A missing key returns null instead of throwing.
			if(!dic.ContainsKey(key)) return null;

			string tempStr=null;
			dic.TryGetValue (key, out tempStr);
			return tempStr;
		}
	}
