// Jet engine stand-in: turns the Jet SQL that the code gives into SQL that SQLite runs. Placeholders
// ("?", "@Name", "@ Name") become numbered parameters bound by position; "#...#" date literals become
// bound dates; "DELETE * FROM" loses its "*".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace JetOleDb
{
    internal static class JetSql
    {
        private static readonly Regex DeleteStar = new Regex(@"^\s*DELETE\s+\*\s+FROM\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// Returns the SQLite text. placeholderCount is the number of positional placeholders
        /// (named "@p0", "@p1" ... in the text); dates holds the literal dates (named "@d0" ...).
        /// </summary>
        public static string Translate(string jetSql, out int placeholderCount, out List<DateTime> dates)
        {
            string sql = DeleteStar.Replace(jetSql, "DELETE FROM");
            StringBuilder result = new StringBuilder(sql.Length);
            placeholderCount = 0;
            dates = new List<DateTime>();

            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    // Literal text or a quoted name is copied as it stands.
                    char close = (c == '[') ? ']' : c;
                    int end = sql.IndexOf(close, i + 1);
                    end = (end < 0) ? sql.Length - 1 : end;
                    result.Append(sql, i, end - i + 1);
                    i = end + 1;
                }
                else if (c == '?')
                {
                    result.Append("@p").Append(placeholderCount++);
                    i++;
                }
                else if (c == '@')
                {
                    int j = i + 1;
                    while (j < sql.Length && char.IsWhiteSpace(sql[j]))
                        j++;
                    while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_'))
                        j++;
                    result.Append("@p").Append(placeholderCount++);
                    i = j;
                }
                else if (c == '#')
                {
                    int end = sql.IndexOf('#', i + 1);
                    if (end < 0)
                        throw new InvalidOperationException("Syntax error in date in query expression '" + sql.Substring(i) + "'.");
                    dates.Add(ParseJetDate(sql.Substring(i + 1, end - i - 1)));
                    result.Append("@d").Append(dates.Count - 1);
                    i = end + 1;
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Jet reads a date literal in the US form first; the code also writes them in the
        /// current culture, which is tried next.
        /// </summary>
        private static DateTime ParseJetDate(string text)
        {
            DateTime date;
            if (DateTime.TryParse(text, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out date))
                return date;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date;
            throw new InvalidOperationException("Syntax error in date in query expression '#" + text + "#'.");
        }
    }
}
