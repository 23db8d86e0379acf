using UnityEngine;

/// <summary>
/// Splits a CSV text asset into rows of cells: one row per line (LF or CR LF), cells split on every
/// comma, with no quoting. A newline at the very end of the text does not add an empty row.
/// </summary>
public class CSVRead {

	public static string[][] Csvread(TextAsset csv)
	{
		string[] lines = csv.text.Split('\n');
		int count = lines.Length;
		// A final newline ends the last row; it does not start a new one.
		if (count > 1 && lines[count - 1].Length == 0)
			count--;
		string[][] rows = new string[count][];
		for (int i = 0; i < count; i++)
		{
			// The readers compare cells exactly, so the CR of a CR LF line must not stay in the
			// last cell.
			rows[i] = lines[i].TrimEnd('\r').Split(',');
		}
		return rows;
	}
}
