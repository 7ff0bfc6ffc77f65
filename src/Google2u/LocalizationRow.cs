using System;

namespace Google2u
{
	/// <summary>
	/// One row of the localization table: its text in each language column. The columns are the ones the HEADER_CODE row
	/// names.
	/// </summary>
	public class LocalizationRow : IGoogle2uRow
	{
		internal readonly string[] columns;

		public LocalizationRow(params string[] columns)
		{
			this.columns = columns;
		}

		/// <summary>
		/// The text in the column of languageCode ("EN", ...), or an empty string where the table has no such column.
		/// </summary>
		public string GetStringData(string languageCode)
		{
			int column = Array.IndexOf(Localization.Instance.Rows[(int)Localization.rowIds.HEADER_CODE].columns, languageCode);
			return column >= 0 && column < columns.Length ? columns[column] : string.Empty;
		}
	}
}
