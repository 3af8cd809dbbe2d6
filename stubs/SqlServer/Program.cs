// Stands in for Microsoft SQL Server for the MagicShopper shop. It listens on 127.0.0.1, speaks TDS 7.4 without TLS to
// System.Data.SqlClient, and runs every statement on PostgreSQL through Npgsql (one PostgreSQL session per client
// connection, logged in with the LOGIN7 database, user and password). TSql.cs rewrites the T-SQL the shop sends.
// Options: --port N (default 14330), --pg-host H (default 127.0.0.1), --pg-port N (default 5432).
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    static void Main(string[] args)
    {
        int port = 14330, pgPort = 5432;
        string pgHost = "127.0.0.1";
        for (int i = 0; i < args.Length; i += 2)
        {
            string v = i + 1 < args.Length ? args[i + 1] : throw new ArgumentException("missing value for " + args[i]);
            switch (args[i])
            {
                case "--port": port = int.Parse(v); break;
                case "--pg-host": pgHost = v; break;
                case "--pg-port": pgPort = int.Parse(v); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, PostgreSQL at {pgHost}:{pgPort}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new Session(client, pgHost, pgPort).Run()) { IsBackground = true }.Start();
        }
    }
}

class Session
{
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly string pgHost;
    readonly int pgPort;
    NpgsqlConnection pg;
    NpgsqlTransaction tx;
    long txId;
    int packetSize = 4096;
    string identityInsertTable;              // SET IDENTITY_INSERT t ON (one table per session, as in SQL Server)
    object lastIdentity = DBNull.Value;      // @@IDENTITY

    public Session(TcpClient client, string pgHost, int pgPort)
    {
        this.client = client;
        net = client.GetStream();
        this.pgHost = pgHost;
        this.pgPort = pgPort;
    }

    public void Run()
    {
        try
        {
            while (ReadMessage() is var (type, status, m) && m != null)
            {
                if (type == 0x12) Prelogin();
                else if (type == 0x10) { if (!Login(m)) return; }
                else
                    try
                    {
                        if ((status & 0x08) != 0) ResetConnection();
                        switch (type)
                        {
                            case 0x01: Batch(m); break;
                            case 0x03: Rpc(m); break;
                            case 0x0E: TransactionRequest(m); break;
                            // SQL Server cancels the running request before acknowledging an
                            // attention; here each request has finished before the next message is
                            // read, so the DONE with the attention bit is sent with nothing
                            // cancelled.
                            case 0x06: var a = new Tokens(); a.Done(0xFD, 0x20, 0, 0); Send(a); break;   // attention
                            default: throw new NotSupportedException($"TDS packet type 0x{type:X2}");
                        }
                    }
                    catch (Exception e) when (e is not IOException)
                    {
                        var w = new Tokens();
                        w.Error(e);
                        w.Done(0xFD, 0x02, 0, 0);
                        Send(w);
                    }
            }
        }
        catch (Exception e) { if (e is not IOException) Console.Error.WriteLine(e); }   // IOException: the client went away
        finally { pg?.Dispose(); client.Dispose(); }
    }

    // ---- framing ----
    (byte, byte, byte[]) ReadMessage()
    {
        var body = new MemoryStream();
        var head = new byte[8];
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            if (!ReadFull(head)) return (0, 0, null);
            var part = new byte[(head[2] << 8 | head[3]) - 8];
            if (!ReadFull(part)) return (0, 0, null);
            if (first) { type = head[0]; status = head[1]; }
            body.Write(part);
            if ((head[1] & 0x01) != 0) return (type, status, body.ToArray());
        }
    }

    bool ReadFull(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = net.Read(b, n, b.Length - n)) == 0) return false;
        return true;
    }

    void Send(Tokens w)   // one tabular-result message (type 0x04), in packets of the negotiated size
    {
        byte[] data = w.ToArray();
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(packetSize - 8, data.Length - off);
            var p = new byte[n + 8];
            p[0] = 0x04;
            p[1] = (byte)(off + n >= data.Length ? 0x01 : 0x00);
            p[2] = (byte)((n + 8) >> 8);
            p[3] = (byte)(n + 8);
            p[6] = id++;
            Buffer.BlockCopy(data, off, p, 8, n);
            net.Write(p);   // one Write per packet: header and body apart cause Nagle stalls
            off += n;
        } while (off < data.Length);
    }

    // ---- login ----
    void Prelogin()
    {
        // VERSION, ENCRYPTION = NOT_SUP (so the client uses no TLS at all), INSTOPT, THREADID (empty), MARS = off
        byte[][] opts = { new byte[] { 0x0D, 0x00, 0x0F, 0xA1, 0x00, 0x00 }, new byte[] { 0x02 }, new byte[] { 0x00 }, Array.Empty<byte>(), new byte[] { 0x00 } };
        var w = new Tokens();
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.U8(i); w.U8(off >> 8); w.U8(off); w.U8(opts[i].Length >> 8); w.U8(opts[i].Length);
            off += opts[i].Length;
        }
        w.U8(0xFF);
        foreach (var o in opts) w.Bytes(o);
        Send(w);
    }

    bool Login(byte[] m)
    {
        string Field(int at) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        string user = Field(40), db = Field(68);
        var pw = new byte[BitConverter.ToUInt16(m, 46) * 2];
        for (int i = 0, at = BitConverter.ToUInt16(m, 44); i < pw.Length; i++)
        {
            int b = m[at + i] ^ 0xA5;              // LOGIN7 password: nibbles swapped, then XOR 0xA5
            pw[i] = (byte)(b << 4 | b >> 4);
        }
        packetSize = Math.Clamp(BitConverter.ToInt32(m, 8), 512, 32767);
        var w = new Tokens();
        try
        {
            var cs = new NpgsqlConnectionStringBuilder
            {
                Host = pgHost, Port = pgPort, Database = db, Username = user,
                Password = Encoding.Unicode.GetString(pw), Pooling = false, Enlist = false
            };
            pg = new NpgsqlConnection(cs.ConnectionString);
            pg.Open();
            using var set = new NpgsqlCommand("SET DateStyle = 'ISO, MDY'", pg);
            set.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            w.Error(18456, 14, $"Login failed for user '{user}'. {e.Message}");
            w.Done(0xFD, 0x02, 0, 0);
            Send(w);
            return false;
        }
        w.EnvChange(1, Encoding.Unicode.GetBytes(db), Encoding.Unicode.GetBytes("master"), true);
        w.EnvChange(7, Tokens.Collation, Array.Empty<byte>(), false);
        var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.U8(0xAD); w.U16(1 + 4 + 1 + prog.Length + 4);
        w.U8(1); w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); w.U8(prog.Length / 2); w.Bytes(prog);
        w.Bytes(new byte[] { 0x0D, 0x00, 0x0F, 0xA1 });
        w.EnvChange(4, Encoding.Unicode.GetBytes(packetSize.ToString()), Encoding.Unicode.GetBytes("4096"), true);
        w.Done(0xFD, 0, 0, 0);
        Send(w);
        return true;
    }

    // A pooled connection that is reused: what sp_reset_connection would clear.
    void ResetConnection()
    {
        // SQL Server's sp_reset_connection also drops temporary tables and resets session SET
        // options; here only the open transaction, the IDENTITY_INSERT table and @@IDENTITY are
        // cleared.
        if (tx != null) { tx.Rollback(); tx.Dispose(); tx = null; }
        identityInsertTable = null;
        lastIdentity = DBNull.Value;
    }

    // ---- requests ----
    void Batch(byte[] m)
    {
        int h = BitConverter.ToInt32(m, 0);   // ALL_HEADERS
        Execute(Encoding.Unicode.GetString(m, h, m.Length - h), new List<(string, object)>(), false);
    }

    void Rpc(byte[] m)
    {
        int p = BitConverter.ToInt32(m, 0);
        // Only sp_executesql, sent by its procedure id, is accepted; SQL Server runs any stored
        // procedure, by id or by name.
        if (BitConverter.ToUInt16(m, p) != 0xFFFF || BitConverter.ToUInt16(m, p + 2) != 10)
            throw new NotSupportedException("only sp_executesql is supported");
        p += 6;   // proc id switch, proc id 10 (sp_executesql), option flags
        // The declaration string that lands in values[1] is skipped: each value reaches PostgreSQL
        // with an unknown type, whereas SQL Server types parameters by those declarations.
        var values = new List<(string, object)>();
        while (p < m.Length)
        {
            string name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
            p += 1 + m[p] * 2 + 1;   // name, status
            // Every parameter must be NVARCHAR; SqlClient sends ints, dates and other types with
            // their own type codes, which SQL Server accepts and this throws on.
            if (m[p] != 0xE7) throw new NotSupportedException($"parameter type 0x{m[p]:X2}");
            int max = BitConverter.ToUInt16(m, p + 1);
            p += 1 + 2 + 5;          // type, max length, collation
            object v = DBNull.Value;
            if (max == 0xFFFF)
            {
                ulong total = BitConverter.ToUInt64(m, p);
                p += 8;
                if (total != ulong.MaxValue)
                {
                    var s = new MemoryStream();
                    for (int n; (n = BitConverter.ToInt32(m, p)) != 0; p += 4 + n) s.Write(m, p + 4, n);
                    p += 4;
                    v = Encoding.Unicode.GetString(s.ToArray());
                }
            }
            else
            {
                int n = BitConverter.ToUInt16(m, p);
                p += 2;
                if (n != 0xFFFF) { v = Encoding.Unicode.GetString(m, p, n); p += n; }
            }
            values.Add((name, v));
        }
        // values[0] is the statement, values[1] the declarations, the rest are @0..@n
        Execute((string)values[0].Item2, values.Skip(2).ToList(), true);
    }

    void TransactionRequest(byte[] m)
    {
        int request = BitConverter.ToUInt16(m, BitConverter.ToInt32(m, 0));
        var w = new Tokens();
        var desc = BitConverter.GetBytes(txId);   // the 8-byte transaction descriptor
        switch (request)
        {
            // Only begin, commit and rollback are handled, unlike SQL Server, which also takes
            // save and other requests; the isolation level and name sent with a begin are ignored.
            case 5:   // begin
                tx = pg.BeginTransaction();
                w.EnvChange(8, BitConverter.GetBytes(++txId), Array.Empty<byte>(), false);
                break;
            case 7:   // commit
            case 8:   // rollback
                var t = tx ?? throw new InvalidOperationException("The COMMIT/ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                tx = null;
                using (t) { if (request == 7) t.Commit(); else t.Rollback(); }
                w.EnvChange(request == 7 ? 9 : 10, Array.Empty<byte>(), desc, false);
                break;
            default: throw new NotSupportedException("transaction manager request " + request);
        }
        w.Done(0xFD, 0, 0, 0);
        Send(w);
    }

    // ---- statements ----
    void Execute(string text, List<(string, object)> args, bool rpc)
    {
        var w = new Tokens();
        byte done = (byte)(rpc ? 0xFF : 0xFD);
        try
        {
            foreach (var s in TSql.Translate(text, PrimaryKey))
            {
                if (tx == null) { Statement(s, args, w, done); continue; }
                // SQL Server keeps a transaction usable after a failed statement; PostgreSQL aborts it.
                tx.Save("s");
                try { Statement(s, args, w, done); }
                catch { tx.Rollback("s"); throw; }
                tx.Release("s");
            }
            if (rpc) { w.U8(0x79); w.I32(0); }
            w.Done(rpc ? (byte)0xFE : (byte)0xFD, 0, 0, 0);
        }
        catch (Exception e) when (e is not IOException)
        {
            w.Error(e);
            w.Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
        }
        Send(w);
    }

    void Statement(TSql.Statement s, List<(string, object)> args, Tokens w, byte done)
    {
        if (s.IdentityInsert != null)
        {
            if (s.On) identityInsertTable = s.IdentityInsert;
            else if (string.Equals(identityInsertTable, s.IdentityInsert, StringComparison.OrdinalIgnoreCase)) identityInsertTable = null;
            w.Done(done, 0x01, 0, 0);
            return;
        }
        if (s.Sql == null)   // select @@IDENTITY
        {
            w.Result(new[] { "" }, new[] { typeof(decimal) }, new List<object[]> { new[] { lastIdentity } });
            w.Done(done, 0x11, 0xC1, 1);
            return;
        }
        string sql = s.Sql, idCol = null;
        bool explicitIds = false;
        if (s.InsertTable != null)
        {
            idCol = (string)Scalar("select attname::text from pg_attribute where attrelid = to_regclass(@t) and attidentity <> ''", ("t", s.InsertTable));
            if (idCol != null)
            {
                explicitIds = string.Equals(identityInsertTable, s.InsertTable, StringComparison.OrdinalIgnoreCase);
                if (explicitIds) sql = s.OverridingSql ?? sql;
                sql += " RETURNING \"" + idCol + "\"";
            }
        }
        using var cmd = new NpgsqlCommand(sql, pg, tx);
        foreach (var (name, value) in args)
            cmd.Parameters.Add(new NpgsqlParameter(name, value) { NpgsqlDbType = NpgsqlDbType.Unknown });
        using var reader = cmd.ExecuteReader();
        if (idCol != null)
        {
            long rows = 0, max = long.MinValue;
            object last = null;
            while (reader.Read())
            {
                rows++;
                last = reader.GetValue(0);
                max = Math.Max(max, Convert.ToInt64(last));
            }
            reader.Close();
            if (rows > 0) lastIdentity = Convert.ToDecimal(last);
            if (explicitIds && rows > 0)   // identity values then go on past the highest id inserted
                Scalar("select setval(q, @v) from (select pg_get_serial_sequence(@t, @c)::regclass q) x where coalesce(pg_sequence_last_value(q), 0) < @v",
                    ("t", s.InsertTable), ("c", idCol), ("v", max));
            w.Done(done, 0x11, 0xC3, rows);
            return;
        }
        if (s.InsertTable != null) lastIdentity = DBNull.Value;   // an insert into a table without identity
        if (reader.FieldCount > 0)
        {
            var names = new string[reader.FieldCount];
            var types = new Type[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
            {
                string n = reader.GetName(i);
                names[i] = n == "?column?" ? "" : s.Names.GetValueOrDefault(n.ToLowerInvariant(), n);
                types[i] = reader.GetFieldType(i);
            }
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var r = new object[names.Length];
                reader.GetValues(r);
                rows.Add(r);
            }
            w.Result(names, types, rows);
            w.Done(done, 0x11, 0xC1, rows.Count);
        }
        else if (reader.RecordsAffected >= 0) w.Done(done, 0x11, 0xC3, reader.RecordsAffected);
        else w.Done(done, 0x01, 0, 0);
    }

    string PrimaryKey(string table) => (string)Scalar("select a.attname::text from pg_index i join pg_attribute a on a.attrelid = i.indrelid " +
        "and a.attnum = i.indkey[0] where i.indrelid = to_regclass(@t) and i.indisprimary", ("t", table));

    object Scalar(string sql, params (string, object)[] args)
    {
        using var cmd = new NpgsqlCommand(sql, pg, tx);
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
        var r = cmd.ExecuteScalar();
        return r is DBNull ? null : r;
    }
}

// TDS token stream of one response message.
class Tokens
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly MemoryStream ms = new();
    readonly BinaryWriter bw;
    public Tokens() { bw = new BinaryWriter(ms); }
    public byte[] ToArray() { bw.Flush(); return ms.ToArray(); }
    public void U8(int v) => bw.Write((byte)v);
    public void U16(int v) => bw.Write((ushort)v);
    public void I32(int v) => bw.Write(v);
    public void Bytes(byte[] b) => bw.Write(b);
    void BVarChar(string s) { s = s.Length > 255 ? s[..255] : s; U8(s.Length); bw.Write(Encoding.Unicode.GetBytes(s)); }
    void UsVarChar(string s) { s = s.Length > 32767 ? s[..32767] : s; U16(s.Length); bw.Write(Encoding.Unicode.GetBytes(s)); }

    // DONE 0xFD, DONEPROC 0xFE, DONEINPROC 0xFF; status 0x01 MORE, 0x02 ERROR, 0x10 COUNT, 0x20 ATTN
    public void Done(byte token, int status, int curcmd, long count)
    {
        U8(token); U16(status); U16(curcmd); bw.Write(count);
    }

    // ENVCHANGE; strings (database, packet size) carry a char count, binary values (collation, transaction) a byte count
    public void EnvChange(int type, byte[] now, byte[] old, bool chars)
    {
        U8(0xE3); U16(3 + now.Length + old.Length);
        U8(type);
        U8(chars ? now.Length / 2 : now.Length); Bytes(now);
        U8(chars ? old.Length / 2 : old.Length); Bytes(old);
    }

    public void Error(int number, int cls, string message)
    {
        var msg = Encoding.Unicode.GetBytes(message.Length > 4000 ? message[..4000] : message);
        U8(0xAA); U16(4 + 1 + 1 + 2 + msg.Length + 1 + 1 + 4);
        I32(number); U8(1); U8(cls);
        U16(msg.Length / 2); Bytes(msg);
        // Server and procedure names are always empty and the line always 1, where SQL Server
        // reports its own name and the failing line.
        U8(0); U8(0); I32(1);   // server name, procedure name, line
    }

    public void Error(Exception e)
    {
        if (e is PostgresException pe)
        {
            int number = pe.SqlState switch
            {
                "23505" => 2627, "23503" => 547, "23502" => 515, "428C9" => 544, "2BP01" => 3726,
                "42P01" => 208, "42703" => 207, "42601" => 102, _ => 50000
            };
            // Only eight SQLSTATE codes map to a SQL Server error number; every other becomes
            // 50000, and the severity is always 16.
            Error(number, 16, pe.MessageText);
        }
        else Error(50000, 16, e.Message);
    }

    // COLMETADATA and ROWs of one result set
    public void Result(string[] names, Type[] types, List<object[]> rows)
    {
        int n = names.Length;
        var scale = new int[n];
        var plp = new bool[n];
        foreach (var r in rows)
            for (int i = 0; i < n; i++)
                if (r[i] is decimal d) scale[i] = Math.Max(scale[i], d.Scale);
                else if (r[i] is string s && s.Length > 4000) plp[i] = true;
        U8(0x81); U16(n);
        for (int i = 0; i < n; i++)
        {
            // Every column is sent as nullable whatever the table defines; SQL Server reports each
            // column's own nullability.
            bw.Write(0); U16(0x0009);   // user type, flags (nullable)
            var t = types[i];
            if (t == typeof(int) || t == typeof(short) || t == typeof(long)) { U8(0x26); U8(Size(t)); }
            else if (t == typeof(float) || t == typeof(double)) { U8(0x6D); U8(Size(t)); }
            else if (t == typeof(decimal)) { U8(0x6C); U8(17); U8(38); U8(scale[i]); }
            else if (t == typeof(bool)) { U8(0x68); U8(1); }
            else if (t == typeof(DateTime)) { U8(0x6F); U8(8); }
            else { U8(0xE7); U16(plp[i] ? 0xFFFF : 8000); Bytes(Collation); }
            BVarChar(names[i]);
        }
        foreach (var r in rows)
        {
            U8(0xD1);
            for (int i = 0; i < n; i++) Value(types[i], r[i], scale[i], plp[i]);
        }
    }

    static int Size(Type t) => t == typeof(short) ? 2 : t == typeof(int) || t == typeof(float) ? 4 : 8;

    void Value(Type t, object v, int scale, bool plp)
    {
        bool isNull = v == null || v is DBNull;
        if (t == typeof(int) || t == typeof(short) || t == typeof(long) || t == typeof(float) || t == typeof(double))
        {
            if (isNull) { U8(0); return; }
            U8(Size(t));
            if (t == typeof(int)) bw.Write((int)v);
            else if (t == typeof(short)) bw.Write((short)v);
            else if (t == typeof(long)) bw.Write((long)v);
            else if (t == typeof(float)) bw.Write((float)v);
            else bw.Write((double)v);
        }
        else if (t == typeof(decimal))
        {
            if (isNull) { U8(0); return; }
            decimal d = (decimal)v;
            var bits = decimal.GetBits(d);
            var mag = (new BigInteger((uint)bits[2]) << 64 | new BigInteger((uint)bits[1]) << 32 | (uint)bits[0])
                      * BigInteger.Pow(10, scale - d.Scale);
            var b = new byte[16];
            mag.TryWriteBytes(b, out _, isUnsigned: true);
            U8(17); U8(d < 0 ? 0 : 1); Bytes(b);
        }
        else if (t == typeof(bool))
        {
            if (isNull) { U8(0); return; }
            U8(1); U8((bool)v ? 1 : 0);
        }
        else if (t == typeof(DateTime))
        {
            if (isNull) { U8(0); return; }
            var dt = (DateTime)v;
            if (dt.Kind == DateTimeKind.Utc) dt = dt.ToLocalTime();
            int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
            long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
            if (ticks >= 25920000) { days++; ticks = 0; }   // rounded up to midnight
            U8(8); I32(days); bw.Write((uint)ticks);
        }
        else
        {
            var s = isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
            if (!plp) { U16(isNull ? 0xFFFF : s.Length); if (!isNull) Bytes(s); return; }
            if (isNull) { bw.Write(ulong.MaxValue); return; }
            bw.Write((ulong)s.Length);
            if (s.Length > 0) { I32(s.Length); Bytes(s); }
            I32(0);
        }
    }
}
