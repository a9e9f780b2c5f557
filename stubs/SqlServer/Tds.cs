using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer;

// Little-endian reader over one request message.
sealed class Rd(byte[] b, int p)
{
    public int P = p;
    public bool More => P < b.Length;
    public byte Peek => b[P];
    public byte U8() => b[P++];
    public ushort U16() => BitConverter.ToUInt16(Bytes(2));
    public int I32() => BitConverter.ToInt32(Bytes(4));
    public long I64() => BitConverter.ToInt64(Bytes(8));
    public string Str(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

    public byte[] Bytes(int n)
    {
        P += n;
        return b[(P - n)..P];
    }
}

sealed class Out : BinaryWriter
{
    public Out() : base(new MemoryStream())
    {
    }

    public byte[] Bytes()
    {
        Flush();
        return ((MemoryStream)BaseStream).ToArray();
    }

    public void Done(int token, int status, int cmd, long count)
    {
        Write((byte)token);
        Write((ushort)status);
        Write((ushort)cmd);
        Write(count);
    }

    // ENVCHANGE with values already length-prefixed (see V)
    public void Env(int type, byte[] now, byte[] old)
    {
        Write((byte)0xE3);
        Write((ushort)(1 + now.Length + old.Length));
        Write((byte)type);
        Write(now);
        Write(old);
    }

    public static byte[] V(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];

    public static byte[] V(byte[] b) => [(byte)b.Length, .. b];
}

// One client connection: reads TDS messages, answers each with one tabular response.
sealed class Tds(TcpClient client)
{
    enum K { Int, Big, Bit, Flt, Money, Date, Guid, Str, Max, Bin }

    static readonly byte[] Coll = [0x09, 0x04, 0xD0, 0x00, 0x34];
    // TYPE_INFO per K: INTN 4/8, BITN, FLTN 8, MONEYN 8, DATETIMN 8, GUID, NVARCHAR(4000)/(MAX), VARBINARY(MAX)
    static readonly byte[][] TypeInfo =
    [
        [0x26, 4], [0x26, 8], [0x68, 1], [0x6D, 8], [0x6E, 8], [0x6F, 8], [0x24, 16],
        [0xE7, 0x40, 0x1F, .. Coll], [0xE7, 0xFF, 0xFF, .. Coll], [0xA5, 0xFF, 0xFF],
    ];
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly DateTime Y1900 = new(1900, 1, 1);
    static int lastSpid = 50;
    readonly int spid = Interlocked.Increment(ref lastSpid);
    readonly NetworkStream ns = client.GetStream();
    int packetSize = 4096;

    public async Task Run()
    {
        client.NoDelay = true;
        try
        {
            using var _ = client;
            using var db = new Db();
            while (true)
            {
                var (type, m) = await Read();
                if (m == null)
                {
                    return;
                }
                var o = new Out();
                int size = packetSize;
                switch (type)
                {
                    case 18:
                        Prelogin(o);
                        break;
                    case 16:
                        size = Login(m, o);
                        break;
                    case 1:
                        int h = Headers(m);
                        Exec(o, false, res => db.Batch(Encoding.Unicode.GetString(m, h, m.Length - h), new(), res));
                        break;
                    case 3:
                        Rpc(db, m, o);
                        break;
                    case 14:
                        Transaction(m, o);
                        break;
                    case 6:
                        o.Done(0xFD, 0x20, 0, 0);
                        break;
                    default:
                        Exec(o, false, _ => throw new DbError($"unsupported TDS message type {type}"));
                        break;
                }
                await Send(o.Bytes());
                packetSize = size;
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException)
        {
        }
    }

    async Task<(int, byte[]?)> Read()
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        while (true)
        {
            if (await ns.ReadAtLeastAsync(h, 8, false) < 8)
            {
                return (0, null);
            }
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            if (await ns.ReadAtLeastAsync(body, body.Length, false) < body.Length)
            {
                return (0, null);
            }
            ms.Write(body);
            if ((h[1] & 1) != 0)
            {
                return (h[0], ms.ToArray());
            }
        }
    }

    async Task Send(byte[] data)
    {
        int max = packetSize - 8, id = 1;
        for (int off = 0; ; off += max)
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            byte[] head = [4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, (byte)id++, 0];
            await ns.WriteAsync((byte[])[.. head, .. data.AsSpan(off, n)]);
            if (last)
            {
                return;
            }
        }
    }

    static int Headers(byte[] m)
    {
        int h = m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;
        return h >= 4 && h <= m.Length ? h : 0;
    }

    static void Prelogin(Out o)
    {
        // VERSION 16.0.4000, ENCRYPTION = NOT_SUP, INSTOPT, THREADID (empty), MARS off
        (byte token, byte[] data)[] opts = [(0, [16, 0, 0x0F, 0xA0, 0, 0]), (1, [2]), (2, [0]), (3, []), (4, [0])];
        int off = opts.Length * 5 + 1;
        foreach (var (token, data) in opts)
        {
            o.Write(token);
            o.Write(new[] { (byte)(off >> 8), (byte)off, (byte)(data.Length >> 8), (byte)data.Length });
            off += data.Length;
        }
        o.Write((byte)0xFF);
        foreach (var (_, data) in opts)
        {
            o.Write(data);
        }
    }

    static int Login(byte[] m, Out o)
    {
        int size = BitConverter.ToInt32(m, 8);
        size = size is >= 512 and <= 32767 ? size : 4096;
        string db = new Rd(m, BitConverter.ToUInt16(m, 68)).Str(BitConverter.ToUInt16(m, 70));
        o.Env(1, Out.V(db.Length > 0 ? db : "master"), Out.V("master"));
        o.Env(7, Out.V(Coll), [0]);
        o.Env(2, Out.V("us_english"), [0]);
        const string prog = "Microsoft SQL Server";
        o.Write((byte)0xAD);
        o.Write((ushort)(10 + 2 * prog.Length));
        o.Write((byte)1);
        o.Write(new byte[] { 0x74, 0, 0, 4 });
        o.Write(Out.V(prog));
        o.Write(new byte[] { 16, 0, 0x0F, 0xA0 });
        o.Env(4, Out.V(size.ToString(Inv)), Out.V("4096"));
        o.Done(0xFD, 0, 0, 0);
        return size;
    }

    void Transaction(byte[] m, Out o)
    {
        int type = new Rd(m, Headers(m)).U16();
        var id = Out.V(BitConverter.GetBytes((long)spid));
        if (type is 5 or 7 or 8)
        {
            o.Env(type == 5 ? 8 : type + 2, type == 5 ? id : [0], type == 5 ? [0] : id);
        }
        o.Done(0xFD, 0, 0, 0);
    }

    void Rpc(Db db, byte[] m, Out o)
    {
        var r = new Rd(m, Headers(m));
        int len = r.U16();
        string name = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#proc") : r.Str(len);
        r.U16();
        var args = new List<(string Name, object? Value)>();
        Exception? error = null;
        try
        {
            while (r.More && r.Peek is not (0x80 or 0xFE or 0xFF))
            {
                string pn = r.Str(r.U8()).TrimStart('@').ToLowerInvariant();
                r.U8();
                args.Add((pn, Param(r)));
            }
        }
        catch (Exception e)
        {
            error = e;
        }
        Exec(o, true, res =>
        {
            if (error != null)
            {
                throw error;
            }
            bool exec = Sql.ProcName(name) == "sp_executesql";
            var p = args.Skip(exec ? 2 : 0).DistinctBy(a => a.Name).ToDictionary(a => a.Name, a => a.Value);
            if (exec)
            {
                db.Batch(args[0].Value as string ?? "", p, res);
            }
            else
            {
                db.Call(name, p, res);
            }
        });
    }

    // Runs statements under the global lock and writes their results, then DONE / RETURNSTATUS+DONEPROC.
    static void Exec(Out o, bool proc, Action<List<Result>> run)
    {
        var res = new List<Result>();
        string? err = null;
        try
        {
            lock (Db.Gate)
            {
                run(res);
            }
        }
        catch (Exception e)
        {
            err = e.Message;
            Console.Error.WriteLine(err);
        }
        for (int i = 0; i < res.Count; i++)
        {
            var r = res[i];
            if (r.Names != null)
            {
                Rows(o, r);
            }
            bool more = proc || err != null || i < res.Count - 1;
            o.Done(proc ? 0xFF : 0xFD, (more ? 1 : 0) | (r.Count >= 0 ? 0x10 : 0), r.Cmd, Math.Max(r.Count, 0));
        }
        if (err != null)
        {
            err = err.Length > 4000 ? err[..4000] : err;
            o.Write((byte)0xAA);
            o.Write((ushort)(16 + 2 * err.Length));
            o.Write(50000);
            o.Write(new byte[] { 1, 16 }); // state, class
            o.Write((ushort)err.Length);
            o.Write(Encoding.Unicode.GetBytes(err));
            o.Write(new byte[] { 0, 0, 1, 0, 0, 0 }); // no server, no procedure, line 1
        }
        if (proc)
        {
            o.Write((byte)0x79);
            o.Write(0);
            o.Done(0xFE, err != null ? 2 : 0, 0, 0);
        }
        else if (err != null || res.Count == 0)
        {
            o.Done(0xFD, err != null ? 2 : 0, 0, 0);
        }
    }

    static void Rows(Out o, Result r)
    {
        int n = r.Names!.Length;
        var kinds = new K[n];
        o.Write((byte)0x81);
        o.Write((ushort)n);
        for (int c = 0; c < n; c++)
        {
            var k = kinds[c] = Kind(r.Decl![c], r.Rows!.Select(row => row[c]).Where(v => v != null).ToList());
            o.Write(0);
            o.Write((ushort)1);
            o.Write(TypeInfo[(int)k]);
            string name = r.Names[c] ?? "";
            o.Write(Out.V(name.Length > 128 ? name[..128] : name));
        }
        foreach (var row in r.Rows!)
        {
            o.Write((byte)0xD1);
            for (int c = 0; c < n; c++)
            {
                Value(o, kinds[c], row[c]);
            }
        }
    }

    static K Kind(string? decl, List<object?> vals)
    {
        string type = (decl ?? "").Split('(')[0].Trim(' ', '[', ']').ToUpperInvariant();
        K? k = type switch
        {
            "INT" or "INTEGER" or "SMALLINT" or "TINYINT" or "BIGINT" => K.Int,
            "BIT" => K.Bit,
            "FLOAT" or "REAL" or "DOUBLE" => K.Flt,
            "MONEY" or "SMALLMONEY" or "DECIMAL" or "NUMERIC" => K.Money,
            "DATETIME" or "DATE" or "SMALLDATETIME" or "DATETIME2" => K.Date,
            "UNIQUEIDENTIFIER" => K.Guid,
            "VARBINARY" or "BINARY" or "IMAGE" or "BLOB" => K.Bin,
            "" => null,
            _ => K.Str,
        };
        bool Fits(K k, object? v) => k switch
        {
            K.Int or K.Bit => v is long,
            K.Flt => v is long or double,
            K.Money => v is long or double && Math.Abs(Convert.ToDouble(v)) < 9e14,
            K.Date => v is string s && DateTime.TryParse(s, Inv, DateTimeStyles.None, out _),
            K.Guid => v is string s && Guid.TryParse(s, out _),
            K.Bin => v is byte[],
            _ => true,
        };
        if (k == null || !vals.All(v => Fits(k.Value, v)))
        {
            k = vals.Count == 0 ? K.Str
                : vals.All(v => v is long) ? K.Int
                : vals.All(v => v is long or double) ? K.Flt
                : vals.All(v => v is string s && Regex.IsMatch(s, @"^\d{4}-\d\d-\d\d[ T]\d\d:\d\d:\d\d(\.\d+)?$")) ? K.Date
                : vals.All(v => v is byte[]) ? K.Bin
                : K.Str;
        }
        return k switch
        {
            K.Int when vals.Any(v => (long)v! is < int.MinValue or > int.MaxValue) || type == "BIGINT" => K.Big,
            K.Str when vals.Any(v => Text(v).Length > 4000) => K.Max,
            _ => k.Value,
        };
    }

    static string Text(object? v) => v switch
    {
        string s => s,
        double d => d.ToString("R", Inv),
        byte[] b => Convert.ToHexString(b),
        _ => Convert.ToString(v, Inv) ?? "",
    };

    static void Value(Out o, K k, object? v)
    {
        if (v == null)
        {
            o.Write(k == K.Str ? [0xFF, 0xFF] : k > K.Str ? BitConverter.GetBytes(-1L) : new byte[1]);
            return;
        }
        byte[] b = k switch
        {
            K.Int => BitConverter.GetBytes((int)(long)v),
            K.Big => BitConverter.GetBytes((long)v),
            K.Bit => [(byte)((long)v != 0 ? 1 : 0)],
            K.Flt => BitConverter.GetBytes(Convert.ToDouble(v, Inv)),
            K.Money => Pair((long)Math.Round(Convert.ToDecimal(v, Inv) * 10000)),
            K.Date => Date8(DateTime.Parse((string)v, Inv) - Y1900),
            K.Guid => Guid.Parse((string)v).ToByteArray(),
            _ => v as byte[] ?? Encoding.Unicode.GetBytes(Text(v)),
        };
        if (k < K.Str)
        {
            o.Write((byte)b.Length);
        }
        else if (k == K.Str)
        {
            o.Write((ushort)b.Length);
        }
        else
        {
            o.Write((long)b.Length); // PLP: total length, one chunk, terminator (a 0 chunk when empty)
            o.Write(b.Length);
        }
        o.Write(b);
        if (k > K.Str)
        {
            o.Write(b.Length > 0 ? new byte[4] : []);
        }
    }

    // 8-byte money / datetime: high int, low uint
    static byte[] Pair(long v) => [.. BitConverter.GetBytes((int)(v >> 32)), .. BitConverter.GetBytes((uint)v)];

    static byte[] Date8(TimeSpan t)
    {
        long days = (long)Math.Floor(t.TotalDays);
        long ticks = (long)Math.Round((t.Ticks - days * TimeSpan.TicksPerDay) * 300.0 / TimeSpan.TicksPerSecond);
        return Pair((days + ticks / 25920000) << 32 | ticks % 25920000);
    }

    static string Dt(DateTime d) => d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", Inv);

    // One RPC parameter: TYPE_INFO then value, as a SQLite value (long, double, string, byte[] or null).
    static object? Param(Rd r)
    {
        byte t = r.U8();
        int scale = 0;
        byte[] v;
        switch (t)
        {
            case 0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24:
                r.U8();
                v = r.Bytes(r.U8());
                break;
            case 0x6A or 0x6C or 0x2A or 0x28:
                scale = t == 0x28 ? 0 : r.Bytes(t == 0x2A ? 1 : 3)[^1];
                v = r.Bytes(r.U8());
                break;
            case 0xA5 or 0xAD or 0xA7 or 0xAF or 0xE7 or 0xEF:
                int max = r.U16();
                r.Bytes(t is 0xA5 or 0xAD ? 0 : 5);
                if (max != 0xFFFF)
                {
                    int n = r.U16();
                    return Decode(t, n == 0xFFFF ? null : r.Bytes(n));
                }
                if (r.I64() == -1)
                {
                    return null;
                }
                var ms = new MemoryStream();
                for (int n; (n = r.I32()) != 0;)
                {
                    ms.Write(r.Bytes(n));
                }
                return Decode(t, ms.ToArray());
            case 0x22 or 0x23 or 0x63:
                r.Bytes(t == 0x22 ? 4 : 9);
                int len = r.I32();
                return Decode(t, len == -1 ? null : r.Bytes(len));
            default:
                v = r.Bytes(t switch
                {
                    0x1F => 0,
                    0x30 or 0x32 => 1,
                    0x34 => 2,
                    0x38 or 0x3B or 0x7A or 0x3A => 4,
                    0x3C or 0x3D or 0x3E or 0x7F => 8,
                    _ => throw new DbError($"unsupported parameter type 0x{t:X2}"),
                });
                t = t switch { 0x32 => 0x68, 0x3B or 0x3E => 0x6D, 0x3C or 0x7A => 0x6E, 0x3A or 0x3D => 0x6F, _ => 0x26 };
                break;
        }
        long I(int at, int n) => n == 1 ? v[at] : n == 2 ? BitConverter.ToInt16(v, at) : n == 4 ? BitConverter.ToInt32(v, at) : BitConverter.ToInt64(v, at);
        var big = new byte[17];
        v.CopyTo(big, 0);
        return v.Length == 0 ? null : t switch
        {
            0x26 => I(0, v.Length),
            0x68 => v[0] != 0 ? 1L : 0L,
            0x6D => v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v),
            0x6E => (v.Length == 4 ? I(0, 4) : I(0, 4) << 32 | (uint)I(4, 4)) / 10000.0,
            0x6F when v.Length == 4 => Dt(Y1900.AddDays((ushort)I(0, 2)).AddMinutes((ushort)I(2, 2))),
            0x6F => Dt(Y1900.AddDays(I(0, 4)).AddMilliseconds(Math.Round((uint)I(4, 4) * 10 / 3.0))),
            0x24 => new Guid(v).ToString(),
            0x6A or 0x6C => (double)new decimal(
                BitConverter.ToInt32(big, 1), BitConverter.ToInt32(big, 5), BitConverter.ToInt32(big, 9), v[0] == 0, (byte)scale),
            _ => Dt(new DateTime(1, 1, 1).AddDays(v[^3] | v[^2] << 8 | v[^1] << 16)
                .AddTicks(BitConverter.ToInt64(big) % (1L << (8 * v.Length - 24)) * (long)Math.Pow(10, 7 - scale))),
        };
    }

    static object? Decode(byte t, byte[]? v) =>
        v == null ? null
        : t is 0xE7 or 0xEF or 0x63 ? Encoding.Unicode.GetString(v)
        : t is 0xA7 or 0xAF or 0x23 ? Encoding.Latin1.GetString(v)
        : v;
}
