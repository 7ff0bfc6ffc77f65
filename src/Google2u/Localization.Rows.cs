using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
	/// <summary>
	/// The table's rows, read from the Resources text asset "Localization": a line per row, its code and then its text
	/// in each language column, split by tabs, with "\n" for a line break inside a text.
	/// </summary>
	public sealed partial class Localization
	{
		const string TABLE_PATH = "Localization";

		/// <summary>
		/// The rows' codes, in the order of rowIds.
		/// </summary>
		public string[] rowNames;

		Localization()
		{
			var lines = new Dictionary<string, string[]>();
			foreach (string line in Resources.Load<TextAsset>(TABLE_PATH).text.Split('\n'))
			{
				string[] cells = line.TrimEnd('\r').Replace("\\n", "\n").Split('\t');
				lines[cells[0]] = cells;
			}

			rowNames = Enum.GetNames(typeof(rowIds));
			Rows = new List<LocalizationRow>();
			foreach (string rowName in rowNames)
			{
				string[] cells;
				if (!lines.TryGetValue(rowName, out cells))
				{
					Debug.LogError("Localization has no row " + rowName);
					cells = new[] { rowName };
				}
				Rows.Add(new LocalizationRow(cells[1..]));
			}
		}
	}
}
