// SqlServerStub: a stand-in for Microsoft SQL Server that speaks the part of TDS 7.4 the program
// uses and hands the statements to SQLite. Written from the protocol's documentation (MS-TDS);
// no other server's code was copied.
//
// This file: one client connection's database work. It runs each statement of a batch on the
// connection's own SQLite connection and turns what SQLite returns into TDS result tokens:
// column types from the declared column types where a result column comes from a table column,
// else from the values; rows; DONE with the row count; ERROR for any failure.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStub
{
    sealed class SqlError : Exception
    {
        public int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    sealed class Session : IDisposable, ISchemaInfo
    {
        readonly SqliteConnection _db;
        public readonly string DatabaseName;
        SqliteTransaction _tran;
        long _tranCounter;
        byte[] _tranDescriptor;
        bool _fmtOnly, _browse, _noCount;
        Dictionary<string, bool> _textColumns;   // column name -> every declaration is character

        public Session(string databaseName, string file)
        {
            DatabaseName = databaseName;
            _db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadWrite, DefaultTimeout = 20, Pooling = false }.ToString());
            _db.Open();
        }

        public void Dispose()
        {
            try { _tran?.Rollback(); } catch { }
            _db.Dispose();
        }

        public bool InTransaction => _tran != null;

        /// <summary>The RESETCONNECTION flag of a pooled connection: roll back (unless the client
        /// asked to keep the transaction), forget SET options.</summary>
        public void Reset(bool keepTransaction)
        {
            if (_tran != null && !keepTransaction) { try { _tran.Rollback(); } catch { } _tran.Dispose(); _tran = null; _tranDescriptor = null; }
            _fmtOnly = _browse = _noCount = false;
        }

        // ------------------------------------------------------------ transactions

        public void BeginTransaction(TokenWriter w)
        {
            // Only one transaction can be open at a time here, unlike SQL Server, where a nested
            // BEGIN TRANSACTION is allowed and raises @@TRANCOUNT by one.
            if (_tran != null) throw new SqlError(50000, "A transaction is already open on this connection (nested transactions are not supported by this stand-in).");
            // BEGIN IMMEDIATE: the write lock is taken at once, so two writers wait for each other
            // (up to the busy timeout) instead of failing halfway through
            _tran = _db.BeginTransaction(deferred: false);
            _tranDescriptor = BitConverter.GetBytes(++_tranCounter);
            w.EnvChangeBytes(8, _tranDescriptor, null);
        }

        public void EndTransaction(TokenWriter w, bool commit)
        {
            if (_tran == null)
                throw new SqlError(commit ? 3902 : 3903,
                    commit ? "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION."
                           : "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            var old = _tranDescriptor;
            try { if (commit) _tran.Commit(); else _tran.Rollback(); }
            finally { _tran.Dispose(); _tran = null; _tranDescriptor = null; _textColumns = null; }
            w.EnvChangeBytes(commit ? (byte)9 : (byte)10, null, old);
        }

        // ------------------------------------------------------------ batches

        /// <summary>
        /// Runs a batch (SQL batch text, or the statement of sp_executesql with its parameters).
        /// Each statement gives its results and a DONE (DONEINPROC inside an RPC); the first error
        /// ends the batch. Returns false when an error was sent.
        /// </summary>
        public bool RunBatch(string sql, List<RpcParam> args, TokenWriter w, bool inProc)
        {
            byte doneToken = inProc ? (byte)0xFF : (byte)0xFD;   // DONEINPROC / DONE
            var stmts = SqlTranslator.SplitStatements(SqlTranslator.Tokenize(sql));
            if (stmts.Count == 0) { if (!inProc) w.Done(0xFD, 0, 0, 0); return true; }
            for (int i = 0; i < stmts.Count; i++)
            {
                bool last = i == stmts.Count - 1;
                ushort more = (!last || inProc) ? TokenWriter.DoneMore : (ushort)0;
                try
                {
                    var (status, cmd, rows) = RunStatement(stmts[i], args, w);
                    w.Done(doneToken, (ushort)(status | more | (_tran != null ? TokenWriter.DoneInXact : 0)), cmd, rows);
                }
                catch (Exception ex)
                {
                    var (number, text) = Describe(ex);
                    if (Program.Verbose) Console.Error.WriteLine($"error {number}: {text}");
                    w.Message(true, number, 16, text);
                    w.Done(doneToken, (ushort)(TokenWriter.DoneError | (inProc ? TokenWriter.DoneMore : 0)), 0, 0);
                    return false;
                }
            }
            return true;
        }

        public static (int, string) Describe(Exception ex)
        {
            if (ex is SqlError se) return (se.Number, se.Message);
            if (ex is SqliteException sq)
            {
                // "SQLite Error 1: 'no such table: X'." -> "no such table: X"
                string m = sq.Message;
                if (m.StartsWith("SQLite Error", StringComparison.Ordinal)) { int colon = m.IndexOf(": ", StringComparison.Ordinal); if (colon > 0) m = m.Substring(colon + 2); }
                m = m.Trim();
                if (m.StartsWith("'") && m.EndsWith("'.")) m = m.Substring(1, m.Length - 3);
                // A SQLite error with no match below gets number 50000. In every case the text is
                // SQLite's own wording, not the message SQL Server gives for the same fault.
                int n = 50000;
                if (m.Contains("no such table")) n = 208;
                else if (m.Contains("no such column")) n = 207;
                else if (m.Contains("UNIQUE constraint failed")) n = 2627;
                else if (m.Contains("NOT NULL constraint failed")) n = 515;
                else if (m.Contains("syntax error")) n = 102;
                else if (m.Contains("already exists")) n = 2714;
                return (n, m);
            }
            return (50000, ex.Message);
        }

        // ------------------------------------------------------------ one statement

        (ushort status, ushort cmd, long rows) RunStatement(List<Tok> stmt, List<RpcParam> args, TokenWriter w)
        {
            var t = SqlTranslator.Significant(stmt);
            string first = SqlTranslator.FirstWord(stmt);
            switch (first)
            {
                case "SET": SetOption(t); return (0, 0, 0);
                case "EXEC": case "EXECUTE": return Exec(t.Skip(1).ToList(), w);
                case "SP_PKEYS": return Exec(t, w);
                // USE is accepted and does nothing: the session stays on the database named at
                // login. SQL Server instead switches the connection's current database.
                case "USE": return (0, 0, 0);
                case "TRUNCATE":
                    // TRUNCATE TABLE runs as a DELETE of every row and is counted as a DELETE, so
                    // a row count is reported. SQL Server's TRUNCATE TABLE reports no row count.
                    if (t.Count >= 3 && t[1].Is("TABLE")) stmt = SqlTranslator.Tokenize("DELETE FROM " + SqlTranslator.JoinSpaced(t.Skip(2).ToList()));
                    first = "DELETE";
                    break;
                case "BEGIN":
                    if (t.Count >= 2 && (t[1].Is("TRAN") || t[1].Is("TRANSACTION"))) { BeginTransaction(w); return (0, 0, 0); }
                    break;
                case "COMMIT": EndTransaction(w, true); return (0, 0, 0);
                case "ROLLBACK": EndTransaction(w, false); return (0, 0, 0);
                case "ALTER":
                    // Only a primary key whose name matches can be dropped; any other constraint
                    // name gives error 3728. SQL Server also drops foreign key, unique, check and
                    // default constraints.
                    if (t.Count >= 6 && t[1].Is("TABLE") && t[3].Is("DROP") && t[4].Is("CONSTRAINT"))
                    {
                        if (!_fmtOnly) DropConstraint(t[2].Value, t[5].Value);
                        return (0, 0, 0);
                    }
                    break;
            }

            var stringParams = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (args != null) foreach (var a in args) if (a.IsString || a.Value is string) stringParams.Add(a.Name);
            string sql = SqlTranslator.Translate(stmt, this, stringParams);
            if (Program.Verbose) Console.Error.WriteLine("sql> " + sql);

            bool isQuery = first == "SELECT" || first == "WITH" || first == "PRAGMA" || first == "VALUES";
            if (_fmtOnly && !isQuery) return (0, 0, 0);

            using var cmd = _db.CreateCommand();
            cmd.Transaction = _tran;
            cmd.CommandText = sql;
            if (args != null)
                foreach (var a in args)
                    if (!string.IsNullOrEmpty(a.Name) && sql.IndexOf(a.Name, StringComparison.OrdinalIgnoreCase) >= 0)
                        cmd.Parameters.Add(new SqliteParameter(a.Name, ToSqlite(a.Value)));

            if (first == "CREATE" || first == "ALTER" || first == "DROP") _textColumns = null;

            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                ushort c = first switch { "INSERT" => TokenWriter.CmdInsert, "UPDATE" => TokenWriter.CmdUpdate, "DELETE" => TokenWriter.CmdDelete, _ => (ushort)0 };
                if (c == 0 || _noCount) return (0, c, 0);
                return (TokenWriter.DoneCount, c, Math.Max(0, reader.RecordsAffected));
            }
            var (cols, rows) = ReadResult(reader);
            SendResult(w, cols, rows);
            return (_noCount ? (ushort)0 : TokenWriter.DoneCount, TokenWriter.CmdSelect, rows.Count);
        }

        void SendResult(TokenWriter w, List<Column> cols, List<object[]> rows)
        {
            w.ColMetadata(cols);
            if (_browse) w.BrowseInfo(cols);
            foreach (var r in rows) w.Row(cols, r);
        }

        static object ToSqlite(object v) => v switch
        {
            null => DBNull.Value,
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
            _ => v
        };

        void SetOption(List<Tok> t)
        {
            if (t.Count < 3) return;
            bool on = t[2].Is("ON");
            if (t[1].Is("FMTONLY")) _fmtOnly = on;
            else if (t[1].Is("NO_BROWSETABLE")) _browse = on;
            else if (t[1].Is("NOCOUNT")) _noCount = on;
            // every other SET option is accepted and ignored
        }

        // ------------------------------------------------------------ stored procedures

        (ushort, ushort, long) Exec(List<Tok> t, TokenWriter w)
        {
            if (t.Count == 0) throw new SqlError(102, "Incorrect syntax near 'EXEC'.");
            string proc = t[0].Value;
            int dot = proc.LastIndexOf('.');
            if (dot >= 0) proc = proc.Substring(dot + 1);
            // qualified names come as several tokens: take the last name before the arguments
            int k = 0;
            while (k + 2 < t.Count && t[k + 1].IsP(".") && t[k + 2].IsName) { k += 2; proc = t[k].Value; }
            // No stored procedure other than sp_pkeys exists here, and any other name gives error
            // 2812. SQL Server also runs its other system procedures and procedures created by
            // users.
            if (!proc.Equals("sp_pkeys", StringComparison.OrdinalIgnoreCase))
                throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
            var rest = t.Skip(k + 1).ToList();
            if (rest.Count >= 2 && rest[0].Kind == TokKind.Param && rest[1].IsP("=")) rest = rest.Skip(2).ToList();
            if (rest.Count == 0) throw new SqlError(201, "Procedure or function 'sp_pkeys' expects parameter '@table_name', which was not supplied.");
            string table = rest[0].Value;
            var (cols, rows) = PrimaryKeys(table);
            SendResult(w, cols, rows);
            return (_noCount ? (ushort)0 : TokenWriter.DoneCount, TokenWriter.CmdSelect, rows.Count);
        }

        (List<Column>, List<object[]>) PrimaryKeys(string table)
        {
            // TABLE_OWNER is always dbo here and KEY_SEQ is an int. SQL Server gives the table's
            // schema as TABLE_OWNER and KEY_SEQ as a smallint.
            var cols = new[] { "TABLE_QUALIFIER", "TABLE_OWNER", "TABLE_NAME", "COLUMN_NAME", "KEY_SEQ", "PK_NAME" }
                .Select(n => new Column { Name = n, Type = n == "KEY_SEQ" ? ColType.Int : ColType.NVarChar }).ToList();
            var rows = new List<object[]>();
            var (name, createSql) = TableSql(table);
            if (name == null) return (cols, rows);
            string pkName = PkName(name, createSql);
            foreach (var (col, seq) in PkColumns(name))
                rows.Add(new object[] { DatabaseName, "dbo", name, col, seq, pkName });
            return (cols, rows);
        }

        (string name, string sql) TableSql(string table)
        {
            using var c = _db.CreateCommand();
            c.Transaction = _tran;
            c.CommandText = "SELECT name, sql FROM sqlite_master WHERE type='table' AND name = $n COLLATE NOCASE";
            c.Parameters.AddWithValue("$n", table);
            using var r = c.ExecuteReader();
            return r.Read() ? (r.GetString(0), r.IsDBNull(1) ? "" : r.GetString(1)) : (null, null);
        }

        List<(string col, int seq)> PkColumns(string table)
        {
            var list = new List<(string, int)>();
            using var c = _db.CreateCommand();
            c.Transaction = _tran;
            c.CommandText = "SELECT name, pk FROM pragma_table_info($t) WHERE pk > 0 ORDER BY pk";
            c.Parameters.AddWithValue("$t", table);
            using var r = c.ExecuteReader();
            while (r.Read()) list.Add((r.GetString(0), r.GetInt32(1)));
            return list;
        }

        /// <summary>The name given in "CONSTRAINT name PRIMARY KEY", else PK_table.</summary>
        static string PkName(string table, string createSql)
        {
            var t = SqlTranslator.Significant(SqlTranslator.Tokenize(createSql ?? ""));
            for (int i = 0; i + 3 < t.Count; i++)
                if (t[i].Is("CONSTRAINT") && t[i + 1].IsName && t[i + 2].Is("PRIMARY") && t[i + 3].Is("KEY"))
                    return t[i + 1].Value;
            return "PK_" + table;
        }

        // ------------------------------------------------------------ ALTER TABLE ... DROP CONSTRAINT

        /// <summary>SQLite cannot drop a primary key, so the table is rebuilt without it: same
        /// columns in the same order, rows copied, indexes recreated.</summary>
        void DropConstraint(string table, string constraint)
        {
            var (name, createSql) = TableSql(table);
            if (name == null) throw new SqlError(4902, $"Cannot find the object \"{table}\" because it does not exist or you do not have permissions.");
            if (PkColumns(name).Count == 0 || !PkName(name, createSql).Equals(constraint, StringComparison.OrdinalIgnoreCase))
                throw new SqlError(3728, $"'{constraint}' is not a constraint.");

            var t = SqlTranslator.Significant(SqlTranslator.Tokenize(createSql));
            int open = t.FindIndex(x => x.IsP("("));
            int close = SqlTranslator.MatchParen(t, open);
            var defs = new List<List<Tok>>();
            int depth = 0, s = open + 1;
            for (int i = open + 1; i < close; i++)
            {
                if (t[i].IsP("(")) depth++;
                else if (t[i].IsP(")")) depth--;
                else if (depth == 0 && t[i].IsP(",")) { defs.Add(t.GetRange(s, i - s)); s = i + 1; }
            }
            defs.Add(t.GetRange(s, close - s));
            var kept = new List<string>();
            foreach (var d0 in defs)
            {
                var d = d0.ToList();
                int pk = d.FindIndex(x => x.Is("PRIMARY"));
                bool tableLevel = d.Count > 0 && (d[0].Is("CONSTRAINT") || d[0].Is("PRIMARY"));
                if (pk >= 0 && tableLevel) continue;     // table constraint PRIMARY KEY (...)
                if (pk >= 0)
                {
                    int from = pk, to = pk + 2;          // [CONSTRAINT name] PRIMARY KEY [ASC|DESC] [ON CONFLICT x] [AUTOINCREMENT]
                    if (from >= 2 && d[from - 2].Is("CONSTRAINT")) from -= 2;
                    if (to < d.Count && (d[to].Is("ASC") || d[to].Is("DESC"))) to++;
                    if (to + 2 < d.Count && d[to].Is("ON")) to += 3;
                    if (to < d.Count && d[to].Is("AUTOINCREMENT")) to++;
                    d.RemoveRange(from, Math.Min(to, d.Count) - from);
                }
                kept.Add(SqlTranslator.JoinSpaced(d));
            }
            var indexes = new List<string>();
            using (var c = _db.CreateCommand())
            {
                c.Transaction = _tran;
                c.CommandText = "SELECT sql FROM sqlite_master WHERE type='index' AND tbl_name=$t AND sql IS NOT NULL";
                c.Parameters.AddWithValue("$t", name);
                using var r = c.ExecuteReader();
                while (r.Read()) indexes.Add(r.GetString(0));
            }
            string tmp = "__rebuild_" + name;
            var steps = new List<string>
            {
                "SAVEPOINT drop_constraint",
                $"CREATE TABLE {SqlTranslator.QuoteName(tmp)} ({string.Join(", ", kept)})",
                $"INSERT INTO {SqlTranslator.QuoteName(tmp)} SELECT * FROM {SqlTranslator.QuoteName(name)}",
                $"DROP TABLE {SqlTranslator.QuoteName(name)}",
                "PRAGMA legacy_alter_table = ON",
                $"ALTER TABLE {SqlTranslator.QuoteName(tmp)} RENAME TO {SqlTranslator.QuoteName(name)}",
                "PRAGMA legacy_alter_table = OFF",
            };
            steps.AddRange(indexes);
            steps.Add("RELEASE drop_constraint");
            try
            {
                foreach (var sql in steps) NonQuery(sql);
            }
            catch
            {
                try { NonQuery("ROLLBACK TO drop_constraint"); NonQuery("RELEASE drop_constraint"); NonQuery("PRAGMA legacy_alter_table = OFF"); } catch { }
                throw;
            }
            _textColumns = null;
        }

        void NonQuery(string sql)
        {
            using var c = _db.CreateCommand();
            c.Transaction = _tran;
            c.CommandText = sql;
            c.ExecuteNonQuery();
        }

        /// <summary>Runs a --create script on a new database (batches at GO lines, statements at
        /// semicolons), stopping at the first error.</summary>
        public void RunScript(string script)
        {
            foreach (var batch in SqlTranslator.SplitScriptBatches(script))
            {
                var w = new TokenWriter();
                foreach (var stmt in SqlTranslator.SplitStatements(SqlTranslator.Tokenize(batch)))
                {
                    try { RunStatement(stmt, null, w); }
                    catch (Exception ex)
                    {
                        throw new Exception($"create script: {Describe(ex).Item2}\n  in: {SqlTranslator.Join(stmt).Trim()}", ex);
                    }
                }
            }
        }

        // ------------------------------------------------------------ schema info for '+'

        public bool IsTextColumn(string column)
        {
            if (_textColumns == null)
            {
                _textColumns = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
                using var c = _db.CreateCommand();
                c.Transaction = _tran;
                c.CommandText = "SELECT p.name, p.type FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table','view')";
                using var r = c.ExecuteReader();
                while (r.Read())
                {
                    string n = r.GetString(0);
                    bool text = SqlTranslator.IsTextTypeName(r.IsDBNull(1) ? "" : r.GetString(1));
                    _textColumns[n] = _textColumns.TryGetValue(n, out bool prev) ? prev && text : text;
                }
            }
            return _textColumns.TryGetValue(column, out bool isText) && isText;
        }

        public string SystemVariable(string name)
        {
            switch (name.ToLowerInvariant())
            {
                // @@TRANCOUNT is only ever 0 or 1 here because nesting is refused. SQL Server
                // counts each nested BEGIN TRANSACTION.
                case "trancount": return _tran != null ? "1" : "0";
                // @@SPID is 51 on every connection, unlike SQL Server, which gives each session
                // its own id.
                case "spid": return "51";
                case "servername": return "'" + TokenWriter.ServerName + "'";
                case "version": return "'Microsoft SQL Server 2014 - 12.0.2000.0 (stand-in: SqlServerStub on SQLite ' || sqlite_version() || ')'";
                // @@ERROR is always 0 here, while SQL Server returns the number of the previous
                // statement's error.
                case "error": return "0";
                default: return null;
            }
        }

        // ------------------------------------------------------------ results

        static readonly Regex DateTimeText = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d{1,7})?)?)?$", RegexOptions.Compiled);

        (List<Column>, List<object[]>) ReadResult(SqliteDataReader reader)
        {
            int n = reader.FieldCount;
            var cols = new List<Column>();
            var declared = new string[n];
            DataTable schema = null;
            try { schema = reader.GetSchemaTable(); } catch { }
            for (int i = 0; i < n; i++)
            {
                var c = new Column { Name = reader.GetName(i) };
                if (schema != null && i < schema.Rows.Count)
                {
                    var row = schema.Rows[i];
                    c.BaseTable = row["BaseTableName"] as string;
                    c.BaseColumn = row["BaseColumnName"] as string;
                    if (string.IsNullOrEmpty(c.BaseColumn)) { c.BaseColumn = null; c.BaseTable = null; }
                    if (c.BaseColumn != null)
                    {
                        declared[i] = row["DataTypeName"] as string;
                        c.IsKey = row["IsKey"] is bool k && k;
                        c.IsIdentity = row["IsAutoIncrement"] is bool ai && ai;
                    }
                }
                if (c.BaseColumn == null && IsUnnamedExpression(c.Name)) c.Name = "";
                cols.Add(c);
            }
            var rows = new List<object[]>();
            if (!_fmtOnly)
                while (reader.Read())
                {
                    var vals = new object[n];
                    for (int i = 0; i < n; i++) vals[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(vals);
                }
            for (int i = 0; i < n; i++)
            {
                var c = cols[i];
                ColType? fromDecl = MapDeclared(declared[i]);
                c.Type = fromDecl ?? Infer(rows, i);
                // a declared integer column holding bigger or fractional values widens
                if (c.Type == ColType.Int || c.Type == ColType.BigInt)
                {
                    foreach (var r in rows)
                    {
                        if (r[i] is double d && d != Math.Floor(d)) { c.Type = ColType.Float; break; }
                        if (r[i] is long l && (l > int.MaxValue || l < int.MinValue)) c.Type = ColType.BigInt;
                    }
                }
                foreach (var r in rows) r[i] = Convert(r[i], c.Type);
                if (c.Type == ColType.NVarChar) c.Max = rows.Any(r => r[i] is string s && s.Length > 4000);
                if (c.Type == ColType.VarBinary) c.Max = rows.Any(r => r[i] is byte[] b && b.Length > 8000);
            }
            return (cols, rows);
        }

        /// <summary>SQL Server gives no name to an expression column without an alias; SQLite names
        /// it after its text. A column with no base column whose name is not a plain identifier
        /// is taken to be such an expression.</summary>
        static bool IsUnnamedExpression(string name)
        {
            if (string.IsNullOrEmpty(name)) return true;
            if (char.IsDigit(name[0])) return true;
            foreach (char ch in name) if (!(char.IsLetterOrDigit(ch) || ch == '_' || ch == '#' || ch == '$' || ch == '@')) return true;
            return false;
        }

        static ColType? MapDeclared(string decl)
        {
            if (string.IsNullOrWhiteSpace(decl)) return null;
            string d = decl.Trim().ToLowerInvariant();
            int p = d.IndexOf('(');
            if (p >= 0) d = d.Substring(0, p).Trim();
            if (d.Contains("bigint")) return ColType.BigInt;
            if (d == "int" || d == "integer" || d == "smallint" || d == "tinyint" || d == "mediumint" || d.StartsWith("int ")) return ColType.Int;
            if (d == "bit" || d == "bool" || d == "boolean") return ColType.Bit;
            // Money, decimal and numeric columns are sent as float, so their values pass through a
            // double. SQL Server sends them as exact money or decimal values.
            if (d == "float" || d == "real" || d.StartsWith("double") || d.Contains("money") || d == "decimal" || d == "numeric") return ColType.Float;
            // Date, smalldatetime, datetime and datetime2 all share one column type here. SQL
            // Server reports each of them as its own type.
            if (d == "datetime" || d == "date" || d == "smalldatetime" || d == "datetime2") return ColType.DateTime;
            if (d.Contains("binary") || d == "image" || d == "blob") return ColType.VarBinary;
            if (SqlTranslator.IsTextTypeName(d) || d == "clob") return ColType.NVarChar;
            return null;
        }

        static ColType Infer(List<object[]> rows, int i)
        {
            bool anyLong = false, anyDouble = false, anyString = false, anyBlob = false, allDateText = true;
            long min = 0, max = 0;
            foreach (var r in rows)
            {
                switch (r[i])
                {
                    case null: break;
                    case long l: anyLong = true; min = Math.Min(min, l); max = Math.Max(max, l); break;
                    case double: anyDouble = true; break;
                    case string s: anyString = true; if (!DateTimeText.IsMatch(s)) allDateText = false; break;
                    case byte[]: anyBlob = true; break;
                }
            }
            if (anyString) return (!anyLong && !anyDouble && !anyBlob && allDateText) ? ColType.DateTime : ColType.NVarChar;
            if (anyBlob) return ColType.VarBinary;
            if (anyDouble) return ColType.Float;
            if (anyLong) return (min < int.MinValue || max > int.MaxValue) ? ColType.BigInt : ColType.Int;
            return ColType.NVarChar;
        }

        static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy/M/d H:mm:ss", "yyyy/M/d H:mm", "yyyy/M/d", "yyyy-M-d H:mm:ss", "yyyy-M-d",
        };

        /// <summary>Converts a SQLite value to the CLR value of the column's TDS type; a value that
        /// cannot be converted comes back as NULL.</summary>
        static object Convert(object v, ColType type)
        {
            if (v == null) return null;
            var inv = CultureInfo.InvariantCulture;
            try
            {
                switch (type)
                {
                    case ColType.Int:
                        return v switch
                        {
                            long l => (int)l,
                            double d => (int)d,
                            string s => int.TryParse(s.Trim(), NumberStyles.Integer, inv, out int x) ? x
                                      : double.TryParse(s.Trim(), NumberStyles.Float, inv, out double y) ? (int)y : (object)null,
                            _ => null
                        };
                    case ColType.BigInt:
                        return v switch
                        {
                            long l => l,
                            double d => (long)d,
                            string s => long.TryParse(s.Trim(), NumberStyles.Integer, inv, out long x) ? x : (object)null,
                            _ => null
                        };
                    case ColType.Float:
                        return v switch
                        {
                            long l => (double)l,
                            double d => d,
                            string s => double.TryParse(s.Trim(), NumberStyles.Float, inv, out double x) ? x : (object)null,
                            _ => null
                        };
                    case ColType.Bit:
                        return v switch
                        {
                            long l => l != 0,
                            double d => d != 0,
                            string s => s.Trim() == "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase),
                            _ => null
                        };
                    case ColType.DateTime:
                        if (v is string ds)
                        {
                            ds = ds.Trim();
                            if (ds.Length == 0) return new DateTime(1900, 1, 1);
                            if (DateTime.TryParseExact(ds, DateFormats, inv, DateTimeStyles.None, out var dt)) return dt;
                            if (DateTime.TryParse(ds, inv, DateTimeStyles.None, out dt)) return dt;
                            return null;
                        }
                        if (v is long days) return new DateTime(1900, 1, 1).AddDays(days);
                        if (v is double dd) return new DateTime(1900, 1, 1).AddDays(dd);
                        return null;
                    case ColType.NVarChar:
                        return v switch
                        {
                            string s => s,
                            double d => d.ToString("R", inv),
                            byte[] b => System.Text.Encoding.UTF8.GetString(b),
                            _ => System.Convert.ToString(v, inv)
                        };
                    case ColType.VarBinary:
                        return v is byte[] bb ? bb : System.Text.Encoding.UTF8.GetBytes(System.Convert.ToString(v, inv));
                }
            }
            catch (OverflowException) { }
            return null;
        }
    }
}
