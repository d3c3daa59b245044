// Stand-in for the I2 Localization language source (I2.Loc): the terms and their texts per language, read from a CSV
// whose first row is `Key,Type,Desc,` followed by one column per language name.
using System;
using System.Collections.Generic;
using System.Text;

namespace I2.Loc
{
    internal sealed class LanguageSourceCsv
    {
        const int FirstLanguageColumn = 3;

        readonly List<string> languages = new List<string>();
        // term -> texts, one per language in the order of `languages`.
        readonly Dictionary<string, string[]> terms = new Dictionary<string, string[]>(StringComparer.Ordinal);

        public IList<string> Languages
        {
            get { return languages; }
        }

        public static LanguageSourceCsv Parse(string csvText)
        {
            LanguageSourceCsv source = new LanguageSourceCsv();
            List<List<string>> rows = ReadRows(csvText ?? string.Empty);
            if (rows.Count == 0)
                return source;

            // Language columns with an empty header are skipped; columnOfLanguage maps each kept language to its column.
            List<string> header = rows[0];
            List<int> columnOfLanguage = new List<int>();
            for (int c = FirstLanguageColumn; c < header.Count; c++)
            {
                string name = header[c].Trim();
                if (name.Length == 0)
                    continue;
                source.languages.Add(name);
                columnOfLanguage.Add(c);
            }

            for (int r = 1; r < rows.Count; r++)
            {
                List<string> row = rows[r];
                if (row.Count == 0)
                    continue;
                string key = row[0].Trim();
                if (key.Length == 0)
                    continue;
                string[] texts = new string[source.languages.Count];
                for (int l = 0; l < texts.Length; l++)
                {
                    int c = columnOfLanguage[l];
                    texts[l] = c < row.Count ? row[c] : string.Empty;
                }
                source.terms[key] = texts;
            }
            return source;
        }

        /// <summary>The index of a language of this source: the exact name first, then ignoring case; -1 when absent.</summary>
        public int IndexOfLanguage(string language)
        {
            if (string.IsNullOrEmpty(language))
                return -1;
            int index = languages.IndexOf(language);
            if (index >= 0)
                return index;
            return languages.FindIndex(l => string.Equals(l, language, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The text of a term in a language, or null when the term is absent or its text is empty.</summary>
        public string GetText(string term, string language)
        {
            if (term == null)
                return null;
            int index = IndexOfLanguage(language);
            if (index < 0)
                return null;
            string[] texts;
            if (!terms.TryGetValue(term, out texts) && !terms.TryGetValue(term.Trim(), out texts))
                return null;
            string text = texts[index];
            return string.IsNullOrEmpty(text) ? null : text;
        }

        // CSV after RFC 4180: fields separated by commas, quoted fields may hold commas, newlines and doubled quotes.
        // Rows end at \n, \r\n or \r outside quotes. A leading byte-order mark is dropped.
        static List<List<string>> ReadRows(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            bool rowHasContent = false;
            int i = 0;
            if (text.Length > 0 && text[0] == '\uFEFF')
                i = 1;

            for (; i < text.Length; i++)
            {
                char ch = text[i];
                if (inQuotes)
                {
                    if (ch == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            inQuotes = false;
                        }
                    }
                    else
                    {
                        field.Append(ch);
                    }
                    continue;
                }

                switch (ch)
                {
                    case '"':
                        inQuotes = true;
                        rowHasContent = true;
                        break;
                    case ',':
                        row.Add(field.ToString());
                        field.Clear();
                        rowHasContent = true;
                        break;
                    case '\r':
                    case '\n':
                        if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                            i++;
                        EndRow(rows, ref row, field, ref rowHasContent);
                        break;
                    default:
                        field.Append(ch);
                        rowHasContent = true;
                        break;
                }
            }
            EndRow(rows, ref row, field, ref rowHasContent);
            return rows;
        }

        static void EndRow(List<List<string>> rows, ref List<string> row, StringBuilder field, ref bool rowHasContent)
        {
            if (rowHasContent)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            row = new List<string>();
            field.Clear();
            rowHasContent = false;
        }
    }
}
