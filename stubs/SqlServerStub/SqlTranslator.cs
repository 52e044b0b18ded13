// SqlServerStub: a stand-in for Microsoft SQL Server that speaks the part of TDS 7.4 the program
// uses and hands the statements to SQLite. Written from the protocol's documentation (MS-TDS);
// no other server's code was copied.
//
// This file: the T-SQL side. A small tokenizer, the splitting of a batch into statements, and the
// rewriting of the T-SQL forms that SQLite does not accept into SQLite's own. Only forms that the
// program sends are handled; everything else is passed through unchanged for SQLite to judge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStub
{
    enum TokKind { Space, Comment, Word, Quoted, String, Number, Param, Punct }

    sealed class Tok
    {
        public TokKind Kind;
        public string Text;        // the text to emit (for String: the SQLite literal, without N)
        public string Value;       // Word/Quoted: the bare name; String: the unquoted text
        public bool Unicode;       // String: had the N prefix
        public Tok(TokKind k, string text, string value = null) { Kind = k; Text = text; Value = value ?? text; }
        public bool Is(string word) => (Kind == TokKind.Word) && string.Equals(Value, word, StringComparison.OrdinalIgnoreCase);
        public bool IsP(string p) => Kind == TokKind.Punct && Text == p;
        public bool IsName => Kind == TokKind.Word || Kind == TokKind.Quoted;
        public override string ToString() => Text;
    }

    /// <summary>Tells the translator which column names hold text, so that '+' can become '||'.</summary>
    interface ISchemaInfo
    {
        bool IsTextColumn(string column);
        /// <summary>SQL text that stands for @@trancount, @@version, ...; null if unknown.</summary>
        string SystemVariable(string name);
    }

    static class SqlTranslator
    {
        // ---------------------------------------------------------------- tokenizer

        public static List<Tok> Tokenize(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < n && char.IsWhiteSpace(sql[i])) i++;
                    list.Add(new Tok(TokKind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    list.Add(new Tok(TokKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    list.Add(new Tok(TokKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    bool uni = c != '\'';
                    if (uni) i++;
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'')
                        {
                            if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    string v = sb.ToString();
                    list.Add(new Tok(TokKind.String, "'" + v.Replace("'", "''") + "'", v) { Unicode = uni });
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TokKind.Quoted, QuoteName(sb.ToString()), sb.ToString()));
                }
                else if (c == '@')
                {
                    i++;
                    while (i < n && (IsWordChar(sql[i]) || sql[i] == '@')) i++;
                    list.Add(new Tok(TokKind.Param, sql.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n &&
                        (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    list.Add(new Tok(TokKind.Number, sql.Substring(start, i - start)));
                }
                else if (IsWordChar(c))
                {
                    while (i < n && IsWordChar(sql[i])) i++;
                    list.Add(new Tok(TokKind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : "";
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "==") i += 2; else i++;
                    list.Add(new Tok(TokKind.Punct, sql.Substring(start, i - start)));
                }
            }
            return list;
        }

        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        /// <summary>Brackets are kept (SQLite takes them) unless the name holds a ']', which only
        /// double quotes can carry.</summary>
        public static string QuoteName(string name) =>
            name.Contains(']') ? "\"" + name.Replace("\"", "\"\"") + "\"" : "[" + name + "]";

        public static string Join(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            foreach (var t in toks) sb.Append(t.Text);
            return sb.ToString();
        }

        /// <summary>Tokens without spaces and comments.</summary>
        public static List<Tok> Significant(IEnumerable<Tok> toks) =>
            toks.Where(t => t.Kind != TokKind.Space && t.Kind != TokKind.Comment).ToList();

        // ---------------------------------------------------------------- splitting

        /// <summary>
        /// Splits one batch into statements: at every semicolon outside quotes, brackets, comments
        /// and parentheses, and also before a SET keyword at the top level when the statement in
        /// progress is not an UPDATE (SqlClient appends " SET FMTONLY OFF;" to a query without a
        /// semicolon). Empty statements are dropped.
        /// </summary>
        public static List<List<Tok>> SplitStatements(List<Tok> toks)
        {
            var result = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            Tok first = null;
            void Flush()
            {
                if (cur.Any(t => t.Kind != TokKind.Space && t.Kind != TokKind.Comment)) result.Add(cur);
                cur = new List<Tok>();
                first = null;
            }
            foreach (var t in toks)
            {
                if (t.IsP("(")) depth++;
                else if (t.IsP(")")) depth = Math.Max(0, depth - 1);
                if (depth == 0 && t.IsP(";")) { Flush(); continue; }
                if (depth == 0 && t.Is("SET") && first != null && !first.Is("UPDATE")) Flush();
                if (first == null && t.Kind != TokKind.Space && t.Kind != TokKind.Comment) first = t;
                cur.Add(t);
            }
            Flush();
            return result;
        }

        /// <summary>
        /// Splits a --create script into batches at lines holding only GO (any case); each batch is
        /// then split into statements like a client batch (at top-level semicolons).
        /// </summary>
        public static List<string> SplitScriptBatches(string script)
        {
            var batches = new List<string>();
            var sb = new StringBuilder();
            foreach (var rawLine in script.Replace("\r\n", "\n").Split('\n'))
            {
                if (rawLine.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    batches.Add(sb.ToString());
                    sb.Clear();
                }
                else sb.Append(rawLine).Append('\n');
            }
            batches.Add(sb.ToString());
            return batches.Where(b => b.Trim().Length > 0).ToList();
        }

        // ---------------------------------------------------------------- translation

        /// <summary>The first keyword of a statement, upper case ("" if none).</summary>
        public static string FirstWord(List<Tok> stmt)
        {
            var t = stmt.FirstOrDefault(x => x.Kind != TokKind.Space && x.Kind != TokKind.Comment);
            return t != null && t.Kind == TokKind.Word ? t.Value.ToUpperInvariant() : "";
        }

        /// <summary>
        /// Rewrites one T-SQL statement into SQLite's dialect. stringParams names the parameters
        /// that carry text (for the '+' rule).
        /// </summary>
        public static string Translate(List<Tok> stmt, ISchemaInfo schema, ISet<string> stringParams)
        {
            var t = Significant(stmt);
            StripDbo(t);
            RewriteFunctions(t, schema);
            RewriteTop(t);
            RewriteSelectAliases(t);
            RewritePlus(t, schema, stringParams);
            string first = t.Count > 0 && t[0].Kind == TokKind.Word ? t[0].Value.ToUpperInvariant() : "";
            if (first == "CREATE" && t.Count > 1 && t[1].Is("TABLE")) RewriteCreateTable(t);
            else if (first == "ALTER" && t.Count > 3 && t[1].Is("TABLE") && (t[3].Is("ADD"))) RewriteAlterAdd(t);
            return JoinSpaced(t);
        }

        /// <summary>Joins significant tokens with single spaces where needed.</summary>
        public static string JoinSpaced(List<Tok> t)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < t.Count; i++)
            {
                if (i > 0 && !(t[i].IsP(",") || t[i].IsP(")") || t[i].IsP(".") || t[i - 1].IsP(".") || t[i - 1].IsP("(") ||
                               (t[i].IsP("(") && t[i - 1].Kind == TokKind.Word)))
                    sb.Append(' ');
                sb.Append(t[i].Text);
            }
            return sb.ToString();
        }

        /// <summary>dbo.T and [dbo].[T] become T.</summary>
        static void StripDbo(List<Tok> t)
        {
            for (int i = 0; i + 2 < t.Count; i++)
                if (t[i].IsName && t[i].Value.Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[i + 1].IsP(".") && t[i + 2].IsName &&
                    (i == 0 || !t[i - 1].IsP(".")))
                    t.RemoveRange(i, 2);
        }

        static readonly Tok NowText = new Tok(TokKind.Word, "strftime('%Y-%m-%d %H:%M:%f','now','localtime')");

        /// <summary>getdate(), isnull(a,b), len(x), @@identity, scope_identity(), @@rowcount, and
        /// the other @@ variables the session knows (@@trancount, @@version, @@spid, ...).</summary>
        static void RewriteFunctions(List<Tok> t, ISchemaInfo schema)
        {
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                bool call = i + 1 < t.Count && t[i + 1].IsP("(");
                if (k.Kind == TokKind.Word && call && (k.Is("getdate") || k.Is("getutcdate") || k.Is("sysdatetime") || k.Is("scope_identity"))
                    && i + 2 < t.Count && t[i + 2].IsP(")"))
                {
                    t[i] = k.Is("scope_identity") ? new Tok(TokKind.Word, "last_insert_rowid()")
                         : k.Is("getutcdate") ? new Tok(TokKind.Word, "strftime('%Y-%m-%d %H:%M:%f','now')") : NowText;
                    t.RemoveRange(i + 1, 2);
                }
                else if (k.Kind == TokKind.Word && call && k.Is("isnull")) t[i] = new Tok(TokKind.Word, "ifnull");
                else if (k.Kind == TokKind.Word && call && k.Is("len")) t[i] = new Tok(TokKind.Word, "length");
                else if (k.Kind == TokKind.Param && k.Text.Equals("@@identity", StringComparison.OrdinalIgnoreCase))
                    t[i] = new Tok(TokKind.Word, "last_insert_rowid()");
                else if (k.Kind == TokKind.Param && k.Text.Equals("@@rowcount", StringComparison.OrdinalIgnoreCase))
                    t[i] = new Tok(TokKind.Word, "changes()");
                else if (k.Kind == TokKind.Param && k.Text.StartsWith("@@") && schema?.SystemVariable(k.Text.Substring(2)) is string v)
                    t[i] = new Tok(TokKind.Word, v);
            }
        }

        /// <summary>SELECT [DISTINCT] TOP n | TOP (n) ... becomes SELECT ... LIMIT n, the LIMIT
        /// placed at the end of that SELECT's parenthesis level.</summary>
        static void RewriteTop(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
                if (j >= t.Count || !t[j].Is("TOP")) continue;
                int k = j + 1;
                List<Tok> count;
                if (k < t.Count && t[k].IsP("("))
                {
                    int close = MatchParen(t, k);
                    count = t.GetRange(k, close - k + 1);
                    t.RemoveRange(j, close - j + 1);
                }
                else
                {
                    count = new List<Tok> { t[k] };
                    t.RemoveRange(j, 2);
                }
                if (j < t.Count && t[j].Is("PERCENT")) t.RemoveAt(j);
                // end of this SELECT: the ')' that closes the level it sits on, or the end
                int depth = 0, end = t.Count;
                for (int m = j; m < t.Count; m++)
                {
                    if (t[m].IsP("(")) depth++;
                    else if (t[m].IsP(")")) { if (depth == 0) { end = m; break; } depth--; }
                }
                var limit = new List<Tok> { new Tok(TokKind.Word, "LIMIT") };
                limit.AddRange(count);
                t.InsertRange(end, limit);
            }
        }

        public static int MatchParen(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsP("(")) depth++;
                else if (t[i].IsP(")") && --depth == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>In a select list, T-SQL's "alias = expression" becomes "expression AS alias".</summary>
        static void RewriteSelectAliases(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int depth = 0, itemStart = i + 1;
                if (itemStart < t.Count && (t[itemStart].Is("DISTINCT") || t[itemStart].Is("ALL"))) itemStart++;
                for (int m = itemStart; m <= t.Count; m++)
                {
                    bool atEnd = m == t.Count;
                    if (!atEnd && t[m].IsP("(")) { depth++; continue; }
                    if (!atEnd && t[m].IsP(")")) { if (depth == 0) atEnd = true; else { depth--; continue; } }
                    bool stop = atEnd || (depth == 0 && (t[m].Is("FROM") || t[m].Is("INTO") || t[m].Is("WHERE") || t[m].Is("UNION") ||
                                                         t[m].Is("ORDER") || t[m].Is("GROUP") || t[m].Is("HAVING") || t[m].Is("LIMIT")));
                    if (stop || (depth == 0 && t[m].IsP(",")))
                    {
                        // item is t[itemStart .. m-1]
                        if (m - itemStart >= 3 && t[itemStart].IsName && t[itemStart + 1].IsP("="))
                        {
                            var alias = t[itemStart];
                            t.RemoveRange(itemStart, 2);
                            m -= 2;
                            t.Insert(m, new Tok(TokKind.Word, "AS"));
                            t.Insert(m + 1, alias);
                            m += 2;
                        }
                        if (stop) break;
                        itemStart = m + 1;
                    }
                }
            }
        }

        static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "ltrim", "rtrim", "trim", "upper", "lower", "substring", "substr", "replace", "left", "right", "char", "nchar", "str", "space", "replicate" };

        /// <summary>
        /// '+' becomes '||' when the operand right before it or right after it is a string
        /// literal; or when one of them is text (a column that every table declaring it declares
        /// as a character type, a parameter that carries a string, or a call of a string function)
        /// and neither is a number literal (T-SQL adds then, after converting the text). Every
        /// other '+' stays an addition. Only the tokens next to the '+' are looked at.
        /// </summary>
        static void RewritePlus(List<Tok> t, ISchemaInfo schema, ISet<string> stringParams)
        {
            for (int i = 1; i + 1 < t.Count; i++)
            {
                if (!t[i].IsP("+")) continue;
                var before = t[i - 1];
                var after = t[i + 1];
                bool literal = before.Kind == TokKind.String || after.Kind == TokKind.String;
                bool number = before.Kind == TokKind.Number || after.Kind == TokKind.Number;
                if (literal || (!number && (IsTextOperandBefore(t, i - 1, schema, stringParams) || IsTextOperandAfter(t, i + 1, schema, stringParams))))
                    t[i] = new Tok(TokKind.Punct, "||");
            }
        }

        static bool IsTextOperandBefore(List<Tok> t, int k, ISchemaInfo schema, ISet<string> sp)
        {
            var x = t[k];
            if (x.Kind == TokKind.String) return true;
            if (x.Kind == TokKind.Param) return sp != null && sp.Contains(x.Text);
            if (x.IsName) return schema != null && schema.IsTextColumn(x.Value);
            if (x.IsP(")"))
            {
                // find the matching '(' and look at the word before it
                int depth = 0;
                for (int m = k; m >= 0; m--)
                {
                    if (t[m].IsP(")")) depth++;
                    else if (t[m].IsP("(") && --depth == 0)
                        return m > 0 && t[m - 1].Kind == TokKind.Word && StringFunctions.Contains(t[m - 1].Value);
                }
            }
            return false;
        }

        static bool IsTextOperandAfter(List<Tok> t, int k, ISchemaInfo schema, ISet<string> sp)
        {
            var x = t[k];
            if (x.Kind == TokKind.String) return true;
            if (x.Kind == TokKind.Param) return sp != null && sp.Contains(x.Text);
            if (x.IsName)
            {
                if (k + 1 < t.Count && t[k + 1].IsP("(")) return x.Kind == TokKind.Word && StringFunctions.Contains(x.Value);
                // qualified name T.col: judge the column
                if (k + 2 < t.Count && t[k + 1].IsP(".") && t[k + 2].IsName) x = t[k + 2];
                return schema != null && schema.IsTextColumn(x.Value);
            }
            return false;
        }

        // ---------------------------------------------------------------- DDL

        static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname", "uniqueidentifier", "xml" };

        public static bool IsTextTypeName(string declType)
        {
            if (string.IsNullOrEmpty(declType)) return false;
            string d = declType.Trim();
            int p = d.IndexOf('(');
            if (p >= 0) d = d.Substring(0, p).Trim();
            return TextTypes.Contains(d) || d.EndsWith("char", StringComparison.OrdinalIgnoreCase) || d.Equals("TEXT", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// CREATE TABLE: identity(s,i) becomes INTEGER PRIMARY KEY AUTOINCREMENT (another primary
        /// key then becomes UNIQUE); (max) lengths go; CLUSTERED/NONCLUSTERED and ON [PRIMARY] go;
        /// character columns get COLLATE NOCASE, since SQL Server's usual collations ignore case;
        /// a DEFAULT that is a function call is put in parentheses.
        /// </summary>
        static void RewriteCreateTable(List<Tok> t)
        {
            int open = t.FindIndex(x => x.IsP("("));
            if (open < 0) return;
            int close = MatchParen(t, open);
            // drop what follows the column list: ON [PRIMARY], TEXTIMAGE_ON [PRIMARY], WITH (...)
            if (close + 1 < t.Count) t.RemoveRange(close + 1, t.Count - close - 1);
            var defs = new List<List<Tok>>();
            int depth = 0, s = open + 1;
            for (int i = open + 1; i < close; i++)
            {
                if (t[i].IsP("(")) depth++;
                else if (t[i].IsP(")")) depth--;
                else if (depth == 0 && t[i].IsP(",")) { defs.Add(t.GetRange(s, i - s)); s = i + 1; }
            }
            defs.Add(t.GetRange(s, close - s));
            bool hasIdentity = defs.Any(d => d.Any(x => x.Is("IDENTITY")));
            var outDefs = new List<List<Tok>>();
            foreach (var d0 in defs)
            {
                var d = d0.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList();
                if (d.Count == 0) continue;
                bool tableConstraint = d[0].Is("CONSTRAINT") || d[0].Is("PRIMARY") || d[0].Is("UNIQUE") || d[0].Is("FOREIGN") || d[0].Is("CHECK");
                if (tableConstraint)
                {
                    if (hasIdentity)
                    {
                        int pk = d.FindIndex(x => x.Is("PRIMARY"));
                        if (pk >= 0 && pk + 1 < d.Count && d[pk + 1].Is("KEY"))
                        {
                            d.RemoveAt(pk + 1);
                            d[pk] = new Tok(TokKind.Word, "UNIQUE");
                        }
                    }
                    outDefs.Add(d);
                    continue;
                }
                outDefs.Add(RewriteColumnDef(d, hasIdentity));
            }
            var rebuilt = t.GetRange(0, open + 1);
            for (int i = 0; i < outDefs.Count; i++)
            {
                if (i > 0) rebuilt.Add(new Tok(TokKind.Punct, ","));
                rebuilt.AddRange(outDefs[i]);
            }
            rebuilt.Add(new Tok(TokKind.Punct, ")"));
            t.Clear();
            t.AddRange(rebuilt);
        }

        /// <summary>One column definition: name type [constraints...]</summary>
        static List<Tok> RewriteColumnDef(List<Tok> d, bool tableHasIdentity)
        {
            var r = new List<Tok> { d[0] };
            int i = 1;
            // type: words, optionally followed by (n[,m]) or (max)
            var type = new List<Tok>();
            while (i < d.Count && d[i].Kind == TokKind.Word && !IsConstraintWord(d[i])) type.Add(d[i++]);
            if (i < d.Count && d[i].IsP("(") && type.Count > 0)
            {
                int c = MatchParen(d, i);
                var args = d.GetRange(i, c - i + 1);
                if (!args.Any(x => x.Is("MAX"))) type.AddRange(args);
                i = c + 1;
            }
            string typeName = string.Join(" ", type.Select(x => x.Value));
            var rest = d.GetRange(i, d.Count - i);
            int idn = rest.FindIndex(x => x.Is("IDENTITY"));
            if (idn >= 0)
            {
                int end = idn + 1;
                if (end < rest.Count && rest[end].IsP("(")) end = MatchParen(rest, end) + 1;
                rest.RemoveRange(idn, end - idn);
                // the identity column is the rowid; drop its own PRIMARY KEY / NULL words
                rest = rest.Where(x => !x.Is("PRIMARY") && !x.Is("KEY") && !x.Is("NULL") && !x.Is("NOT")).ToList();
                r.Add(new Tok(TokKind.Word, "INTEGER PRIMARY KEY AUTOINCREMENT"));
                r.AddRange(rest);
                return r;
            }
            if (tableHasIdentity)
            {
                int pk = rest.FindIndex(x => x.Is("PRIMARY"));
                if (pk >= 0 && pk + 1 < rest.Count && rest[pk + 1].Is("KEY")) { rest.RemoveAt(pk + 1); rest[pk] = new Tok(TokKind.Word, "UNIQUE"); }
            }
            if (type.Count > 0) r.AddRange(type);
            // SQLite wants an expression default in parentheses: DEFAULT f(x) -> DEFAULT (f(x))
            for (int k = 0; k + 1 < rest.Count; k++)
            {
                if (!rest[k].Is("DEFAULT") || rest[k + 1].Kind != TokKind.Word || rest[k + 1].Is("NULL")) continue;
                if (k + 2 < rest.Count && rest[k + 2].IsP("("))
                {
                    int c = MatchParen(rest, k + 2);
                    rest.Insert(c + 1, new Tok(TokKind.Punct, ")"));
                    rest.Insert(k + 1, new Tok(TokKind.Punct, "("));
                }
                else if (rest[k + 1].Text.Contains('('))     // getdate() already rewritten to one token
                {
                    rest.Insert(k + 2, new Tok(TokKind.Punct, ")"));
                    rest.Insert(k + 1, new Tok(TokKind.Punct, "("));
                }
            }
            r.AddRange(rest);
            if (IsTextTypeName(typeName) && !rest.Any(x => x.Is("COLLATE")))
            {
                r.Add(new Tok(TokKind.Word, "COLLATE"));
                r.Add(new Tok(TokKind.Word, "NOCASE"));
            }
            else if (rest.Any(x => x.Is("COLLATE")))
            {
                // T-SQL collation names mean nothing to SQLite; keep case-insensitive compare
                int c = r.FindIndex(x => x.Is("COLLATE"));
                if (c + 1 < r.Count) r[c + 1] = new Tok(TokKind.Word, "NOCASE");
            }
            return r;
        }

        static bool IsConstraintWord(Tok x) =>
            x.Is("NOT") || x.Is("NULL") || x.Is("PRIMARY") || x.Is("UNIQUE") || x.Is("DEFAULT") || x.Is("IDENTITY") ||
            x.Is("CONSTRAINT") || x.Is("CHECK") || x.Is("REFERENCES") || x.Is("COLLATE");

        /// <summary>ALTER TABLE T ADD col type ... gets the same column treatment as CREATE TABLE.</summary>
        static void RewriteAlterAdd(List<Tok> t)
        {
            int i = 4;
            if (i < t.Count && t[i].Is("COLUMN")) i++;
            if (i >= t.Count) return;
            var def = RewriteColumnDef(t.GetRange(i, t.Count - i), false);
            t.RemoveRange(4, t.Count - 4);
            t.Add(new Tok(TokKind.Word, "COLUMN"));
            t.AddRange(def);
        }
    }
}
