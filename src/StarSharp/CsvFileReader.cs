using System.Collections.Generic;
using System.IO;
using System.Text;

namespace StarSharp
{
    /// <summary>
    /// The rows of a CSV file, each a list of its fields.
    /// </summary>
    public class CsvTable
    {
        public readonly List<List<string>> rows = new List<List<string>>();

        /// <summary>
        /// The cell at row and col, or fallback when the row is shorter or missing.
        /// </summary>
        public string GetString(int row, int col, string fallback)
        {
            if (row < rows.Count && col < rows[row].Count)
            {
                return rows[row][col];
            }
            return fallback;
        }
    }

    public static class CsvFileReader
    {
        /// <summary>
        /// Reads the stream as CSV in encoding, skipping the first headerLines lines. Fields are split
        /// on commas; a double-quoted field may hold commas, line breaks and "" for a quote.
        /// </summary>
        public static CsvTable ReadAll(Stream stream, Encoding encoding, int headerLines)
        {
            var text = new StreamReader(stream, encoding).ReadToEnd();
            var table = new CsvTable();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        field.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n')
                {
                    row.Add(field.ToString().TrimEnd('\r'));
                    field.Clear();
                    table.rows.Add(row);
                    row = new List<string>();
                }
                else
                    field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                table.rows.Add(row);
            }
            table.rows.RemoveRange(0, System.Math.Min(headerLines, table.rows.Count));
            return table;
        }
    }
}
