// SqlServerStub: a stand-in for Microsoft SQL Server that speaks the part of TDS 7.4 the program
// uses and hands the statements to SQLite. Written from the protocol's documentation (MS-TDS);
// no other server's code was copied.
//
// This file: the wire format. Packets (header, EOM), the PRELOGIN and LOGIN7 records, the
// request payloads (SQL batch, RPC, transaction manager) and a writer for the response tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStub
{
    static class PacketType
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    }

    /// <summary>Reads whole messages (packets up to EOM) and writes replies split into packets.</summary>
    sealed class PacketStream
    {
        readonly Stream _s;
        byte _packetId;
        public int PacketSize = 4096;

        public PacketStream(Stream s) { _s = s; }

        /// <summary>Returns false at end of stream.</summary>
        public bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            var body = new MemoryStream();
            type = 0; status = 0; payload = null;
            var header = new byte[8];
            while (true)
            {
                if (!ReadExact(header, 8)) return false;
                type = header[0];
                status |= header[1];
                int len = (header[2] << 8) | header[3];
                if (len < 8) throw new InvalidDataException("bad packet length " + len);
                var data = new byte[len - 8];
                if (!ReadExact(data, data.Length)) return false;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) break;   // EOM
            }
            payload = body.ToArray();
            return true;
        }

        bool ReadExact(byte[] buf, int count)
        {
            int off = 0;
            while (off < count)
            {
                int n = _s.Read(buf, off, count - off);
                if (n <= 0) return false;
                off += n;
            }
            return true;
        }

        public void WriteMessage(byte type, byte[] data)
        {
            int max = Math.Max(512, PacketSize) - 8;
            int off = 0;
            do
            {
                int chunk = Math.Min(max, data.Length - off);
                bool last = off + chunk >= data.Length;
                var pkt = new byte[chunk + 8];
                pkt[0] = type;
                pkt[1] = (byte)(last ? 0x01 : 0x00);
                pkt[2] = (byte)((chunk + 8) >> 8);
                pkt[3] = (byte)(chunk + 8);
                // Every packet on every connection carries session id 51, whereas SQL Server puts
                // that connection's own SPID in these two bytes.
                pkt[4] = 0; pkt[5] = 51;          // SPID
                pkt[6] = ++_packetId;
                pkt[7] = 0;
                Buffer.BlockCopy(data, off, pkt, 8, chunk);
                _s.Write(pkt, 0, pkt.Length);
                off += chunk;
            } while (off < data.Length);
            _s.Flush();
        }
    }

    /// <summary>Little-endian reader over a request payload.</summary>
    sealed class PayloadReader
    {
        readonly byte[] _b;
        public int Pos;
        public PayloadReader(byte[] b, int pos = 0) { _b = b; Pos = pos; }
        public int Remaining => _b.Length - Pos;
        public byte U8() => _b[Pos++];
        public ushort U16() { ushort v = BitConverter.ToUInt16(_b, Pos); Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(_b, Pos); Pos += 4; return v; }
        public uint U32() { uint v = BitConverter.ToUInt32(_b, Pos); Pos += 4; return v; }
        public ulong U64() { ulong v = BitConverter.ToUInt64(_b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(_b, Pos, r, 0, n); Pos += n; return r; }
        public string Ucs2(int chars) { string s = Encoding.Unicode.GetString(_b, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Ucs2(U8());
        public string UsVarChar() => Ucs2(U16());

        /// <summary>Skips ALL_HEADERS (its first DWORD is its total length including itself).</summary>
        public void SkipAllHeaders()
        {
            if (Remaining < 4) return;
            int total = BitConverter.ToInt32(_b, Pos);
            if (total >= 4 && total <= Remaining) Pos += total;
        }

        /// <summary>A partially length-prefixed value: total length, chunks, zero terminator.</summary>
        public byte[] Plp()
        {
            ulong total = U64();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                uint chunk = U32();
                if (chunk == 0) break;
                ms.Write(_b, Pos, (int)chunk);
                Pos += (int)chunk;
            }
            return ms.ToArray();
        }
    }

    /// <summary>One parameter of an RPC call, decoded.</summary>
    sealed class RpcParam
    {
        public string Name;
        public object Value;     // null = SQL NULL; long, double, string, byte[], DateTime
        public bool IsString;
    }

    static class TdsDecode
    {
        /// <summary>PRELOGIN from the client: nothing in it changes the answer, so it is only checked
        /// for being well formed.</summary>
        public static byte[] PreLoginReply()
        {
            // options: VERSION(0) 6 bytes, ENCRYPTION(1) 1 byte, INSTOPT(2) 1 byte, THREADID(3) 0, MARS(4) 1 byte
            var opts = new (byte token, byte[] data)[]
            {
                (0, new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }),  // 12.0.2000.0
                (1, new byte[] { 2 }),                        // ENCRYPT_NOT_SUP
                (2, new byte[] { 0 }),                        // instance name accepted
                (3, new byte[0]),
                (4, new byte[] { 0 }),                        // MARS off
            };
            var ms = new MemoryStream();
            int offset = opts.Length * 5 + 1;
            foreach (var o in opts)
            {
                ms.WriteByte(o.token);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(o.data.Length >> 8)); ms.WriteByte((byte)o.data.Length);
                offset += o.data.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o.data, 0, o.data.Length);
            return ms.ToArray();
        }

        public sealed class Login
        {
            public string UserName, Database, AppName, HostName;
            public int PacketSize;
            public bool HasFeatureExt;
        }

        public static Login ParseLogin7(byte[] p)
        {
            var r = new PayloadReader(p);
            var l = new Login();
            r.Pos = 8;
            l.PacketSize = r.I32();
            r.Pos = 27;
            byte optionFlags3 = r.U8();
            l.HasFeatureExt = (optionFlags3 & 0x10) != 0;
            string Field(int at)
            {
                int off = BitConverter.ToUInt16(p, at), len = BitConverter.ToUInt16(p, at + 2);
                if (len == 0 || off + len * 2 > p.Length) return "";
                return Encoding.Unicode.GetString(p, off, len * 2);
            }
            l.HostName = Field(36);
            l.UserName = Field(40);
            l.AppName = Field(48);
            l.Database = Field(68);
            return l;
        }

        /// <summary>RPC request: returns the procedure (name or id) and its parameters, for each call
        /// in the request (calls are separated by 0x80 / 0xFF / 0xFE batch flags).</summary>
        public static List<(string proc, int procId, List<RpcParam> args)> ParseRpc(byte[] p)
        {
            var calls = new List<(string, int, List<RpcParam>)>();
            var r = new PayloadReader(p);
            r.SkipAllHeaders();
            while (r.Remaining > 0)
            {
                ushort nameLen = r.U16();
                string proc = null;
                int procId = 0;
                if (nameLen == 0xFFFF) procId = r.U16(); else proc = r.Ucs2(nameLen);
                r.U16();   // option flags
                var args = new List<RpcParam>();
                while (r.Remaining > 0)
                {
                    byte peek = p[r.Pos];
                    if (peek == 0x80 || peek == 0xFF || peek == 0xFE) { r.Pos++; break; }
                    var prm = new RpcParam { Name = r.BVarChar() };
                    if (prm.Name.Length > 0 && prm.Name[0] != '@') prm.Name = "@" + prm.Name;
                    r.U8();   // status flags (output parameters are not returned)
                    ReadTypedValue(r, prm);
                    args.Add(prm);
                }
                calls.Add((proc, procId, args));
            }
            return calls;
        }

        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        /// <summary>TYPE_INFO followed by the value, for the types SqlClient sends as parameters.</summary>
        static void ReadTypedValue(PayloadReader r, RpcParam prm)
        {
            byte type = r.U8();
            switch (type)
            {
                case 0x26: // INTN
                {
                    r.U8();
                    int len = r.U8();
                    prm.Value = len switch
                    {
                        0 => null,
                        1 => (long)r.U8(),
                        2 => (long)(short)r.U16(),
                        4 => (long)r.I32(),
                        8 => (long)r.U64(),
                        _ => throw new InvalidDataException("INTN length " + len)
                    };
                    return;
                }
                case 0x68: // BITN
                {
                    r.U8();
                    int len = r.U8();
                    prm.Value = len == 0 ? null : (object)(long)(r.U8() != 0 ? 1 : 0);
                    return;
                }
                case 0x6D: // FLTN
                {
                    r.U8();
                    int len = r.U8();
                    prm.Value = len == 0 ? null : len == 4 ? (object)(double)BitConverter.ToSingle(r.Bytes(4), 0) : BitConverter.ToDouble(r.Bytes(8), 0);
                    return;
                }
                case 0x6E: // MONEYN
                {
                    r.U8();
                    int len = r.U8();
                    if (len == 0) prm.Value = null;
                    else if (len == 4) prm.Value = r.I32() / 10000.0;
                    else { long hi = r.I32(); long lo = r.U32(); prm.Value = ((hi << 32) | lo) / 10000.0; }
                    return;
                }
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                {
                    r.U8(); r.U8();
                    int scale = r.U8();
                    int len = r.U8();
                    if (len == 0) { prm.Value = null; return; }
                    bool positive = r.U8() == 1;
                    var mag = r.Bytes(len - 1);
                    var big = new BigInteger(mag, isUnsigned: true, isBigEndian: false);
                    if (!positive) big = -big;
                    if (scale == 0 && big >= long.MinValue && big <= long.MaxValue) prm.Value = (long)big;
                    else prm.Value = (double)big / Math.Pow(10, scale);
                    return;
                }
                case 0x6F: // DATETIMN
                {
                    r.U8();
                    int len = r.U8();
                    if (len == 0) { prm.Value = null; return; }
                    if (len == 4)
                    {
                        int days = r.U16(), mins = r.U16();
                        prm.Value = Epoch1900.AddDays(days).AddMinutes(mins);
                    }
                    else
                    {
                        int days = r.I32();
                        uint ticks = r.U32();
                        prm.Value = Epoch1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
                    }
                    return;
                }
                case 0x28: // DATEN
                {
                    int len = r.U8();
                    prm.Value = len == 0 ? null : (object)DateTime.MinValue.AddDays(ReadUInt(r, 3));
                    return;
                }
                case 0x2A: // DATETIME2N
                {
                    int scale = r.U8();
                    int len = r.U8();
                    if (len == 0) { prm.Value = null; return; }
                    long units = (long)ReadUInt(r, len - 3);
                    long ticks = units * (long)Math.Pow(10, 7 - scale);
                    prm.Value = DateTime.MinValue.AddDays(ReadUInt(r, 3)).AddTicks(ticks);
                    return;
                }
                case 0x24: // GUID
                {
                    r.U8();
                    int len = r.U8();
                    prm.Value = len == 0 ? null : new Guid(r.Bytes(16)).ToString().ToUpperInvariant();
                    prm.IsString = true;
                    return;
                }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: // BIGVARCHR, BIGCHAR, NVARCHAR, NCHAR
                {
                    ushort max = r.U16();
                    var coll = r.Bytes(5);
                    byte[] raw;
                    if (max == 0xFFFF) raw = r.Plp();
                    else { ushort len = r.U16(); raw = len == 0xFFFF ? null : r.Bytes(len); }
                    bool unicode = type == 0xE7 || type == 0xEF;
                    prm.Value = raw == null ? null : unicode ? Encoding.Unicode.GetString(raw) : CollationEncoding(coll).GetString(raw);
                    prm.IsString = true;
                    return;
                }
                case 0xA5: case 0xAD: // BIGVARBINARY, BIGBINARY
                {
                    ushort max = r.U16();
                    if (max == 0xFFFF) prm.Value = r.Plp();
                    else { ushort len = r.U16(); prm.Value = len == 0xFFFF ? null : r.Bytes(len); }
                    return;
                }
                case 0x23: case 0x63: case 0x22: // TEXT, NTEXT, IMAGE
                {
                    r.I32();
                    byte[] coll = type == 0x22 ? null : r.Bytes(5);
                    int len = r.I32();
                    byte[] raw = len < 0 ? null : r.Bytes(len);
                    if (type == 0x22) { prm.Value = raw; return; }
                    prm.Value = raw == null ? null : type == 0x63 ? Encoding.Unicode.GetString(raw) : CollationEncoding(coll).GetString(raw);
                    prm.IsString = true;
                    return;
                }
                case 0x38: prm.Value = (long)r.I32(); return;            // INT4
                case 0x7F: prm.Value = (long)r.U64(); return;            // INT8
                case 0x3E: prm.Value = BitConverter.ToDouble(r.Bytes(8), 0); return; // FLT8
                case 0x32: prm.Value = (long)r.U8(); return;             // BIT
                case 0x1F: prm.Value = null; return;                     // NULL
                default:
                    throw new InvalidDataException($"parameter {prm.Name}: TDS type 0x{type:X2} is not supported by this stand-in");
            }
        }

        static ulong ReadUInt(PayloadReader r, int n)
        {
            ulong v = 0;
            for (int i = 0; i < n; i++) v |= (ulong)r.U8() << (8 * i);
            return v;
        }

        /// <summary>Code page of a collation: from the sort id for SQL collations, else from the LCID
        /// (only the ones the program can meet; others fall back to 1252).</summary>
        public static Encoding CollationEncoding(byte[] coll)
        {
            int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
            int sortId = coll[4];
            int cp = 1252;
            if (sortId == 0)
            {
                switch (lcid)
                {
                    case 0x0804: case 0x1004: cp = 936; break;
                    case 0x0404: case 0x0C04: case 0x1404: cp = 950; break;
                    case 0x0411: cp = 932; break;
                    case 0x0412: cp = 949; break;
                }
            }
            try { return Encoding.GetEncoding(cp); } catch { return Encoding.Latin1; }
        }

        /// <summary>Transaction manager request: the request type (5 begin, 7 commit, 8 rollback,
        /// others unsupported).</summary>
        public static int ParseTransactionRequest(byte[] p)
        {
            var r = new PayloadReader(p);
            r.SkipAllHeaders();
            return r.U16();
        }
    }

    enum ColType { Int, BigInt, Float, NVarChar, DateTime, Bit, VarBinary }

    sealed class Column
    {
        public string Name;
        public ColType Type;
        public bool Max;               // NVARCHAR(MAX) / VARBINARY(MAX), sent as PLP
        public string BaseTable, BaseColumn;
        public bool IsKey, IsIdentity;
    }

    /// <summary>Builds the token stream of one reply.</summary>
    sealed class TokenWriter
    {
        readonly MemoryStream _ms = new MemoryStream();
        readonly BinaryWriter _w;

        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, sort id 0 (code page 936)
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public const string ServerName = "SqlServerStub";

        public TokenWriter() { _w = new BinaryWriter(_ms, Encoding.Unicode); }
        public byte[] ToArray() => _ms.ToArray();
        public bool IsEmpty => _ms.Length == 0;

        void BVarChar(BinaryWriter w, string s) { s ??= ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(BinaryWriter w, string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        /// <summary>Writes a token with a USHORT length prefix built by body.</summary>
        void Sized(byte token, Action<BinaryWriter> body)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            body(w);
            w.Flush();
            _w.Write(token);
            _w.Write((ushort)ms.Length);
            _w.Write(ms.ToArray());
        }

        public void EnvChangeString(byte type, string newValue, string oldValue) =>
            Sized(0xE3, w => { w.Write(type); BVarChar(w, newValue); BVarChar(w, oldValue); });

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue) =>
            Sized(0xE3, w =>
            {
                w.Write(type);
                w.Write((byte)(newValue?.Length ?? 0)); if (newValue != null) w.Write(newValue);
                w.Write((byte)(oldValue?.Length ?? 0)); if (oldValue != null) w.Write(oldValue);
            });

        public void LoginAck() =>
            Sized(0xAD, w =>
            {
                w.Write((byte)1);                                  // SQL_TSQL
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });    // TDS 7.4
                BVarChar(w, "Microsoft SQL Server");
                w.Write(new byte[] { 12, 0, 0x07, 0xD0 });          // 12.0.2000
            });

        /// <summary>
        /// Sends an empty FEATUREEXTACK, so no extension the client asked for is acknowledged. SQL
        /// Server acknowledges the features it supports here.
        /// </summary>
        public void FeatureExtAckEmpty() { _w.Write((byte)0xAE); _w.Write((byte)0xFF); }

        public void Message(bool error, int number, byte cls, string text, int line = 1) =>
            Sized(error ? (byte)0xAA : (byte)0xAB, w =>
            {
                w.Write(number);
                // The state is always 1 and the procedure name is always empty. SQL Server sends
                // the actual state and the name of the procedure that raised the message.
                w.Write((byte)1);      // state
                w.Write(cls);
                UsVarChar(w, text);
                BVarChar(w, ServerName);
                BVarChar(w, "");
                w.Write(line);
            });

        public const ushort DoneMore = 0x1, DoneError = 0x2, DoneInXact = 0x4, DoneCount = 0x10, DoneAttn = 0x20;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

        public void Done(byte token, ushort status, ushort curCmd, long rows)
        {
            _w.Write(token);
            _w.Write(status);
            _w.Write(curCmd);
            _w.Write(rows);
        }

        public void ReturnStatus(int value) { _w.Write((byte)0x79); _w.Write(value); }

        public void ColMetadata(IList<Column> cols)
        {
            _w.Write((byte)0x81);
            _w.Write((ushort)cols.Count);
            foreach (var c in cols)
            {
                _w.Write(0u);                                    // user type
                ushort flags = 0x0001 | 0x0008;                  // nullable, updatable unknown
                if (c.IsKey) flags |= 0x4000;
                if (c.IsIdentity) flags = 0x0011;                // identity
                _w.Write(flags);
                switch (c.Type)
                {
                    case ColType.Int: _w.Write((byte)0x26); _w.Write((byte)4); break;
                    case ColType.BigInt: _w.Write((byte)0x26); _w.Write((byte)8); break;
                    case ColType.Float: _w.Write((byte)0x6D); _w.Write((byte)8); break;
                    case ColType.Bit: _w.Write((byte)0x68); _w.Write((byte)1); break;
                    case ColType.DateTime: _w.Write((byte)0x6F); _w.Write((byte)8); break;
                    case ColType.NVarChar:
                        // Every NVARCHAR column is described with a maximum of 8000 bytes, or MAX,
                        // and with the one fixed Collation above, whatever the column really
                        // holds. SQL Server sends each column's own declared length and collation.
                        _w.Write((byte)0xE7); _w.Write(c.Max ? (ushort)0xFFFF : (ushort)8000); _w.Write(Collation); break;
                    case ColType.VarBinary:
                        _w.Write((byte)0xA5); _w.Write(c.Max ? (ushort)0xFFFF : (ushort)8000); break;
                }
                BVarChar(_w, c.Name);
            }
        }

        /// <summary>TABNAME and COLINFO, sent in browse mode (SET NO_BROWSETABLE ON, i.e. when the
        /// client asked for key information) so that base table, base column and key show.</summary>
        public void BrowseInfo(IList<Column> cols)
        {
            var tables = new List<string>();
            foreach (var c in cols)
                if (c.BaseTable != null && !tables.Contains(c.BaseTable)) tables.Add(c.BaseTable);
            Sized(0xA4, w => { foreach (var t in tables) { w.Write((byte)1); UsVarChar(w, t); } });
            Sized(0xA5, w =>
            {
                for (int i = 0; i < cols.Count; i++)
                {
                    var c = cols[i];
                    w.Write((byte)(i + 1));
                    int tableNum = c.BaseTable == null ? 0 : tables.IndexOf(c.BaseTable) + 1;
                    w.Write((byte)tableNum);
                    byte status = 0;
                    if (c.BaseColumn == null) status |= 0x04;                                 // expression
                    if (c.IsKey) status |= 0x08;
                    bool differ = c.BaseColumn != null && c.BaseColumn != c.Name;
                    if (differ) status |= 0x20;
                    w.Write(status);
                    if (differ) BVarChar(w, c.BaseColumn);
                }
            });
        }

        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        /// <summary>One ROW token. values are already converted to the column's CLR type
        /// (int/long/double/bool/string/DateTime/byte[]) or null.</summary>
        public void Row(IList<Column> cols, object[] values)
        {
            _w.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                object v = values[i];
                switch (c.Type)
                {
                    case ColType.Int:
                        if (v == null) _w.Write((byte)0); else { _w.Write((byte)4); _w.Write((int)v); }
                        break;
                    case ColType.BigInt:
                        if (v == null) _w.Write((byte)0); else { _w.Write((byte)8); _w.Write((long)v); }
                        break;
                    case ColType.Float:
                        if (v == null) _w.Write((byte)0); else { _w.Write((byte)8); _w.Write((double)v); }
                        break;
                    case ColType.Bit:
                        if (v == null) _w.Write((byte)0); else { _w.Write((byte)1); _w.Write((bool)v ? (byte)1 : (byte)0); }
                        break;
                    case ColType.DateTime:
                        if (v == null) _w.Write((byte)0);
                        else
                        {
                            var d = (DateTime)v;
                            int days = (int)Math.Floor((d.Date - Epoch1900).TotalDays);
                            long ticks = (long)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                            if (ticks >= 300L * 86400) { ticks -= 300L * 86400; days++; }
                            _w.Write((byte)8); _w.Write(days); _w.Write((uint)ticks);
                        }
                        break;
                    case ColType.NVarChar:
                        WriteVar(c.Max, v == null ? null : Encoding.Unicode.GetBytes((string)v));
                        break;
                    case ColType.VarBinary:
                        WriteVar(c.Max, (byte[])v);
                        break;
                }
            }
        }

        void WriteVar(bool plp, byte[] data)
        {
            if (!plp)
            {
                if (data == null) _w.Write((ushort)0xFFFF); else { _w.Write((ushort)data.Length); _w.Write(data); }
                return;
            }
            if (data == null) { _w.Write(ulong.MaxValue); return; }
            _w.Write((ulong)data.Length);
            if (data.Length > 0) { _w.Write((uint)data.Length); _w.Write(data); }
            _w.Write(0u);
        }
    }
}
