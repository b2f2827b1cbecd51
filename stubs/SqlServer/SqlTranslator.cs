// Stand-in for SQL Server: rewrites the T-SQL forms that the library uses, and SQLite lacks, into
// SQLite's. Datetimes are kept as text in one sortable form, DateForm.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStub
{
    public static class SqlTranslator
    {
        public const string DateForm = "yyyy-MM-dd HH:mm:ss.fff";
        const RegexOptions I = RegexOptions.IgnoreCase;
        // The short date form the library runs under, with and without a time, and DateForm.
        static readonly string[] DateForms = { "yyyy-M-d", "yyyy-M-d H:mm:ss", "yyyy-M-d H:mm:ss.FFFFFFF" };

        /// <summary>Reads date text in the forms the library writes; null when it is no date.</summary>
        public static DateTime? ParseDate(string text)
        {
            DateTime value;
            if (DateTime.TryParseExact(text, DateForms, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
                return value;
            return null;
        }

        public static string FormatDate(DateTime value)
        {
            return value.ToString(DateForm, CultureInfo.InvariantCulture);
        }

        public static string Translate(string sql)
        {
            // String literals are taken out first, so that the rewrites below see only SQL text.
            List<string> literals = new List<string>();
            StringBuilder code = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] != '\'')
                {
                    code.Append(sql[i]);
                    continue;
                }
                StringBuilder literal = new StringBuilder();
                for (i++; i < sql.Length; i++)
                {
                    if (sql[i] != '\'')
                        literal.Append(sql[i]);
                    else if (i + 1 < sql.Length && sql[i + 1] == '\'')
                        literal.Append(sql[++i]);
                    else
                        break;
                }
                code.Append('\u0001').Append(literals.Count).Append('\u0002');
                literals.Add(literal.ToString());
            }

            string s = code.ToString();
            s = Regex.Replace(s, @"\bdbo\.", "", I);
            s = Regex.Replace(s, @"^(\s*delete\s+)(?!from\b)", "$1from ", I);
            s = Regex.Replace(s, @"^(\s*update\s+(\w+)\s+set\s)(.*?)(\swhere\s.*)?$",
                m => m.Groups[1].Value + Regex.Replace(m.Groups[3].Value, @"\b" + m.Groups[2].Value + @"\.", "", I) + m.Groups[4].Value,
                I | RegexOptions.Singleline);
            s = Regex.Replace(s, @"\bdateadd\s*\(\s*(d|m)\s*,\s*(-?\d+)\s*,\s*\u0001(\d+)\u0002\s*\)", m =>
            {
                DateTime start = ParseDate(literals[int.Parse(m.Groups[3].Value)]).Value;
                int n = int.Parse(m.Groups[2].Value);
                literals.Add(FormatDate(m.Groups[1].Value.ToLowerInvariant() == "d" ? start.AddDays(n) : start.AddMonths(n)));
                return "\u0001" + (literals.Count - 1) + "\u0002";
            }, I);
            // A datetime less a datetime, compared with a number, counts days.
            s = Regex.Replace(s, @"\(\s*(\u0001\d+\u0002)\s*-\s*([\w.]+)\s*\)", "(julianday($1) - julianday($2))");
            s = Regex.Replace(s, @"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)\s+primary\s+key", "integer primary key autoincrement", I);
            s = Regex.Replace(s, @"\b(n?varchar\s*\(\s*\d+\s*\))", "$1 collate nocase", I);

            return Regex.Replace(s, "\u0001(\\d+)\u0002", m =>
            {
                string literal = literals[int.Parse(m.Groups[1].Value)];
                DateTime? date = ParseDate(literal);
                return "'" + (date.HasValue ? FormatDate(date.Value) : literal).Replace("'", "''") + "'";
            });
        }
    }
}
