// SqlServerStub: a stand-in for Microsoft SQL Server that speaks the part of TDS 7.4 the program
// uses and hands the statements to SQLite. Written from the protocol's documentation (MS-TDS);
// no other server's code was copied. It is a test fixture, not a database server: no sign-in
// check (any user and password are taken), no encryption, one SQLite file per database.
//
// Usage:
//   dotnet SqlServerStub.dll --port N --data DIR [--create SCRIPT.sql] [--verbose]
//
//   --port N          listen on 127.0.0.1:N only (0 picks a free port; the line below names it)
//   --data DIR        folder holding one SQLite file per database: DIR/<database>.db
//   --create SCRIPT   a database named in a login whose file does not exist yet is created by
//                     running SCRIPT (T-SQL, translated like any other statement). Without it,
//                     such a login fails with error 4060, as SQL Server's does.
//   --verbose         print each translated statement to stderr
//
// When ready it prints exactly one line, "listening on 127.0.0.1:N", to stdout, and then runs
// until killed.
//
// Splitting of the --create script: the script is cut into batches at lines that hold only
// "GO" (any case, surrounding blanks allowed); each batch is then cut into statements at every
// ';' outside quotes, brackets, comments and parentheses. So end every statement with ';' (a
// line holding only GO also ends one). The same statement split applies to client batches.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStub
{
    static class Program
    {
        public static bool Verbose;
        static string _dataDir, _createScript;
        static readonly object CreateLock = new object();

        static int Main(string[] args)
        {
            int port = -1;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(a + " needs a value");
                switch (a)
                {
                    case "--port": port = int.Parse(Next()); break;
                    case "--data": _dataDir = Next(); break;
                    case "--create": _createScript = Path.GetFullPath(Next()); break;
                    case "--verbose": Verbose = true; break;
                    default:
                        Console.Error.WriteLine($"unknown argument {a}");
                        return Usage();
                }
            }
            if (port < 0 || port > 65535 || _dataDir == null) return Usage();
            if (_createScript != null && !File.Exists(_createScript))
            {
                Console.Error.WriteLine($"create script not found: {_createScript}");
                return 2;
            }
            _dataDir = Path.GetFullPath(_dataDir);
            Directory.CreateDirectory(_dataDir);
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            SQLitePCL.Batteries_V2.Init();

            var listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch (SocketException ex)
            {
                Console.Error.WriteLine($"cannot listen on 127.0.0.1:{port}: {ex.Message}");
                return 1;
            }
            Console.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: dotnet SqlServerStub.dll --port N --data DIR [--create SCRIPT.sql] [--verbose]");
            return 2;
        }

        // ------------------------------------------------------------ one connection

        static void Serve(TcpClient client)
        {
            Session session = null;
            try
            {
                client.NoDelay = true;
                var ps = new PacketStream(client.GetStream());
                while (ps.ReadMessage(out byte type, out byte status, out byte[] payload))
                {
                    var w = new TokenWriter();
                    try
                    {
                        if (session != null && (status & 0x18) != 0)   // RESETCONNECTION / ...SKIPTRAN
                        {
                            session.Reset(keepTransaction: (status & 0x08) == 0);
                            if (Verbose) Console.Error.WriteLine("connection reset");
                            w.EnvChangeBytes(18, null, null);
                        }
                        switch (type)
                        {
                            case PacketType.PreLogin:
                                ps.WriteMessage(PacketType.Reply, TdsDecode.PreLoginReply());
                                continue;
                            case PacketType.Login7:
                                session = Login(payload, w, out int packetSize);
                                ps.WriteMessage(PacketType.Reply, w.ToArray());
                                if (session == null) return;
                                ps.PacketSize = packetSize;
                                continue;
                            case PacketType.SqlBatch:
                            {
                                RequireSession(session);
                                var r = new PayloadReader(payload);
                                r.SkipAllHeaders();
                                string sql = Encoding.Unicode.GetString(payload, r.Pos, payload.Length - r.Pos);
                                session.RunBatch(sql, null, w, inProc: false);
                                break;
                            }
                            case PacketType.Rpc:
                                RequireSession(session);
                                Rpc(session, payload, w);
                                break;
                            case PacketType.TransactionManager:
                                RequireSession(session);
                                Transaction(session, payload, w);
                                break;
                            case PacketType.Attention:
                                w.Done(0xFD, TokenWriter.DoneAttn, 0, 0);
                                break;
                            default:
                                throw new SqlError(50000, $"TDS message type {type} is not supported by this stand-in.");
                        }
                    }
                    catch (Exception ex) when (!(ex is IOException))
                    {
                        var (number, text) = Session.Describe(ex);
                        if (Verbose) Console.Error.WriteLine(ex);
                        w.Message(true, number, 16, text);
                        w.Done(0xFD, TokenWriter.DoneError, 0, 0);
                    }
                    ps.WriteMessage(PacketType.Reply, w.ToArray());
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception ex) { Console.Error.WriteLine("connection error: " + ex); }
            finally
            {
                session?.Dispose();
                client.Dispose();
            }
        }

        static void RequireSession(Session s)
        {
            if (s == null) throw new SqlError(18456, "Login failed: no LOGIN7 was received on this connection.");
        }

        static Session Login(byte[] payload, TokenWriter w, out int packetSize)
        {
            var login = TdsDecode.ParseLogin7(payload);
            packetSize = login.PacketSize <= 0 ? 4096 : Math.Clamp(login.PacketSize, 512, 32767);
            string db = string.IsNullOrEmpty(login.Database) ? "master" : login.Database;
            try
            {
                if (db.IndexOfAny(new[] { '/', '\\', ':' }) >= 0 || db.Contains("..") || db.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    throw new SqlError(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.");
                string file = Path.Combine(_dataDir, db + ".db");
                EnsureDatabase(db, file);
                var session = new Session(db, file);
                if (Verbose) Console.Error.WriteLine($"login: user '{login.UserName}', database '{db}', packet size {packetSize}");
                w.EnvChangeString(1, db, "master");
                w.EnvChangeBytes(7, TokenWriter.Collation, null);
                w.EnvChangeString(2, "us_english", "");
                w.LoginAck();
                if (login.HasFeatureExt) w.FeatureExtAckEmpty();
                w.EnvChangeString(4, packetSize.ToString(), "4096");
                w.Done(0xFD, 0, 0, 0);
                return session;
            }
            catch (Exception ex)
            {
                var (number, text) = Session.Describe(ex);
                w.Message(true, number, 11, text);
                w.Message(true, 18456, 14, $"Login failed for user '{login.UserName}'.");
                w.Done(0xFD, TokenWriter.DoneError, 0, 0);
                return null;
            }
        }

        /// <summary>Creates a missing database from the --create script: built under a temporary
        /// name and renamed when the script has run through, so a failed script leaves no file.</summary>
        static void EnsureDatabase(string db, string file)
        {
            lock (CreateLock)
            {
                if (File.Exists(file)) return;
                if (_createScript == null)
                    throw new SqlError(4060, $"Cannot open database \"{db}\" requested by the login. The login failed.");
                string tmp = file + ".creating";
                File.Delete(tmp);
                using (var c = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={tmp};Pooling=False")) c.Open();
                try
                {
                    using (var s = new Session(db, tmp)) s.RunScript(File.ReadAllText(_createScript));
                    File.Move(tmp, file);
                }
                catch (Exception ex)
                {
                    File.Delete(tmp);
                    Console.Error.WriteLine(ex.Message);
                    throw new SqlError(4060, $"Cannot open database \"{db}\": {ex.Message}");
                }
            }
        }

        static void Rpc(Session session, byte[] payload, TokenWriter w)
        {
            var calls = TdsDecode.ParseRpc(payload);
            for (int i = 0; i < calls.Count; i++)
            {
                var (proc, procId, args) = calls[i];
                bool last = i == calls.Count - 1;
                bool ok;
                string name = proc ?? (procId == 10 ? "sp_executesql" : "#" + procId);
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    if (args.Count == 0 || !(args[0].Value is string stmt)) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                    ok = session.RunBatch(stmt, args.GetRange(Math.Min(2, args.Count), Math.Max(0, args.Count - 2)), w, inProc: true);
                }
                else if (name.Equals("sp_pkeys", StringComparison.OrdinalIgnoreCase))
                {
                    string table = args.Count > 0 ? args[0].Value as string : null;
                    ok = session.RunBatch("exec sp_pkeys '" + (table ?? "").Replace("'", "''") + "'", null, w, inProc: true);
                }
                else
                {
                    w.Message(true, 2812, 16, $"Could not find stored procedure '{name}'.");
                    ok = false;
                }
                if (ok) w.ReturnStatus(0);
                w.Done(0xFE, (ushort)((ok ? 0 : TokenWriter.DoneError) | (last ? 0 : TokenWriter.DoneMore)), 0, 0);
            }
        }

        static void Transaction(Session session, byte[] payload, TokenWriter w)
        {
            int request = TdsDecode.ParseTransactionRequest(payload);
            switch (request)
            {
                case 5: session.BeginTransaction(w); break;                 // TM_BEGIN_XACT
                case 7: session.EndTransaction(w, commit: true); break;     // TM_COMMIT_XACT
                case 8: session.EndTransaction(w, commit: false); break;    // TM_ROLLBACK_XACT
                default:
                    throw new SqlError(50000, $"Transaction manager request {request} (distributed transactions, savepoints) is not supported by this stand-in.");
            }
            w.Done(0xFD, 0, 0, 0);
        }
    }
}
