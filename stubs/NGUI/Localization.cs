// Stand-in for NGUI's Localization: reads the CSV text asset Resources/Localization.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string s_language = "English";
	static Dictionary<string, List<string>> s_rows;
	static List<string> s_header;

	static Localization()
	{
		EngineLoop.OnReset += () =>
		{
			s_language = "English";
			s_rows = null;
			s_header = null;
		};
	}

	// ELanguage member name of the current column.
	public static string language
	{
		get { return s_language; }
		// NGUI's setter also loads the dictionary for that language and has its labels refresh
		// their text. Here the value is only stored, and Get reads the matching column on its next
		// call.
		set { s_language = value; }
	}

	public static string Get(string key)
	{
		if (s_rows == null) Load();
		List<string> row;
		if (key == null || !s_rows.TryGetValue(key, out row)) return key;
		string text = Cell(row, s_header.IndexOf(s_language));
		return string.IsNullOrEmpty(text) ? Cell(row, s_header.IndexOf("English")) : text;
	}

	static string Cell(List<string> _row, int _index)
	{
		return (_index >= 0 && _index < _row.Count) ? _row[_index] : "";
	}

	static void Load()
	{
		s_rows = new Dictionary<string, List<string>>();
		s_header = new List<string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;
		List<List<string>> lines = ParseCsv(asset.text);
		if (lines.Count == 0) return;
		s_header = lines[0];
		for (int i = 1; i < lines.Count; ++i)
		{
			if (lines[i].Count > 0 && lines[i][0].Length > 0) s_rows[lines[i][0]] = lines[i];
		}
	}

	// Quoted cells may hold commas, line breaks and doubled quotes; the two characters \n become a line break.
	static List<List<string>> ParseCsv(string _text)
	{
		List<List<string>> lines = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < _text.Length; ++i)
		{
			char c = _text[i];
			if (quoted)
			{
				if (c != '"') cell.Append(c);
				else if (i + 1 < _text.Length && _text[i + 1] == '"') { cell.Append('"'); ++i; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(cell.ToString().Replace("\\n", "\n")); cell.Clear(); }
			else if (c == '\n')
			{
				row.Add(cell.ToString().Replace("\\n", "\n"));
				cell.Clear();
				lines.Add(row);
				row = new List<string>();
			}
			else if (c != '\r') cell.Append(c);
		}
		if (cell.Length > 0 || row.Count > 0)
		{
			row.Add(cell.ToString().Replace("\\n", "\n"));
			lines.Add(row);
		}
		return lines;
	}
}
