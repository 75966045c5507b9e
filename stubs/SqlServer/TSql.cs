// Part of the SQL Server stand-in: rewrites the T-SQL pieces the project's SQL uses into PostgreSQL.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSql
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        static readonly Regex Literal = new Regex(@"(?:\bN)?'(?:[^']|'')*'|--[^\r\n]*", RegexOptions.Singleline);
        static readonly Regex Held = new Regex("\u0001(\\d+)\u0002");
        static readonly Regex Top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+|@\w+)\s*\)?\s+", I);
        static readonly Regex UpdateAlias = new Regex(@"\bUPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(\w+)\s+(?:AS\s+)?\1\b", I);
        static readonly Regex UpdateSet = new Regex(@"\bUPDATE\s+(\w+(?:\s+AS\s+\w+)?)\s+SET\s+(.*?)(?=\bWHERE\b|;|$)", I);
        static readonly (Regex, string)[] Words =
        {
            (new Regex(@"\bSET\s+DATEFORMAT\s+\w+\s*;?", I), ""),
            (new Regex(@"\[([^\]]+)\]"), "\"$1\""),
            (new Regex(@"\bGETDATE\s*\(\s*\)", I), "LOCALTIMESTAMP"),
            (new Regex(@"\bISNULL\s*\(", I), "COALESCE("),
            (new Regex(@"\bNEWID\s*\(\s*\)", I), "gen_random_uuid()"),
            (new Regex(@"\buniqueidentifier\b", I), "uuid"),
            (new Regex(@"\bbit\b", I), "boolean"),
            (new Regex(@"\bdatetime2?\b", I), "timestamp"),
            (new Regex(@"\bn?varchar\s*\(\s*max\s*\)", I), "text"),
            (new Regex(@"\bnvarchar\b", I), "varchar"),
            (new Regex(@"\bvarbinary\s*\(\s*max\s*\)", I), "bytea"),
        };

        public static string ToPostgres(string sql)
        {
            // String literals and comments are held aside so that nothing inside them is rewritten.
            var held = new List<string>();
            string s = Literal.Replace(sql ?? "", m =>
            {
                held.Add(m.Value.StartsWith("N") ? m.Value.Substring(1) : m.Value);
                return "\u0001" + (held.Count - 1) + "\u0002";
            });
            foreach (var (re, to) in Words) s = re.Replace(s, to);
            // Quoted names, including those made from [brackets], are lowercased to match the
            // lowercase names PostgreSQL gives unquoted identifiers.
            s = Regex.Replace(s, "\"([^\"]+)\"", m => m.Value.ToLowerInvariant());
            s = UpdateAlias.Replace(s, m => $"UPDATE {m.Groups[3].Value} AS {m.Groups[1].Value} SET {m.Groups[2].Value} ");
            s = UpdateSet.Replace(s, m => $"UPDATE {m.Groups[1].Value} SET " + Regex.Replace(m.Groups[2].Value, @"(^|,)(\s*)\w+\.(\w+\s*=)", "$1$2$3"));
            s = LimitTop(s);
            return Held.Replace(s, m => held[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>SELECT TOP n ... -> SELECT ... LIMIT n, in parentheses when it is one side of a UNION.</summary>
        static string LimitTop(string s)
        {
            for (var m = Top.Match(s); m.Success; m = Top.Match(s, m.Index + 1))
            {
                int start = m.Index + m.Length, depth = 0, i = start;
                bool setOp = false;
                for (; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c == '(') depth++;
                    else if (c == ')' && depth-- == 0) break;
                    else if (c == ';' && depth == 0) break;
                    else if (depth == 0 && Regex.IsMatch(s.Substring(i, System.Math.Min(10, s.Length - i)), @"^(UNION|EXCEPT|INTERSECT)\b", RegexOptions.IgnoreCase)
                             && (i == 0 || !char.IsLetterOrDigit(s[i - 1]) && s[i - 1] != '_')) { setOp = true; break; }
                }
                int end = i;
                while (end > start && char.IsWhiteSpace(s[end - 1])) end--;
                // PostgreSQL rejects a LIMIT on an unparenthesized side of a UNION, EXCEPT or
                // INTERSECT, so a TOP that follows or precedes one of these is wrapped in
                // parentheses.
                setOp |= Regex.IsMatch(s.Substring(0, m.Index), @"\b(UNION(\s+ALL)?|EXCEPT|INTERSECT)\s*$", RegexOptions.IgnoreCase);
                string body = "SELECT " + m.Groups[1].Value + s.Substring(start, end - start) + " LIMIT " + m.Groups[2].Value;
                s = s.Substring(0, m.Index) + (setOp ? "(" + body + ")" : body) + s.Substring(end);
            }
            return s;
        }
    }
}
