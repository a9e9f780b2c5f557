using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServer;

// One statement's outcome: a result set (Names/Decl/Rows) or a row count (-1: none); Cmd is TDS CurCmd.
record Result(string[]? Names, string?[]? Decl, List<object?[]>? Rows, long Count, int Cmd);

sealed class DbError(string message) : Exception(message);

// T-SQL text handling: literals are masked as \u0001n\u0002 so that rewrites never touch them.
static class Sql
{
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    public static readonly Regex Go = new(@"^[ \t]*GO[ \t]*\r?$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
    public static readonly Regex Proc = new(@"^\s*(?:CREATE|ALTER)\s+PROC(?:EDURE)?\s+([\w\[\].]+)(.*?)\bAS\b(.*)$", I);
    public static readonly Regex Param = new(@"^@(\w+)\s+(?:AS\s+)?[\w\[\]]+(?:\s*\([^)]*\))?(?:\s*=\s*(.+?))?(?:\s+(?:OUTPUT|OUT|READONLY))?$", I);
    static readonly Regex Skip = new(@"^\s*(?:SET\s+\w+(?:\s+\S+)?\s+(?:ON|OFF)|USE\s+\S+|BEGIN\s+TRAN(?:SACTION)?(?:\s+\w+)?"
        + @"|(?:COMMIT|ROLLBACK)(?:\s+TRAN(?:SACTION)?)?(?:\s+\w+)?)\s*$", I);
    static readonly Regex LineStart = new(@"\G[ \t\r]*(INSERT|UPDATE|DELETE|SELECT|SET|CREATE|DROP|ALTER)\b", I);
    static readonly Regex Funcs = new(@"\b(DATEDIFF|DATEADD|CONVERT)\s*\(", I);
    static readonly Regex Top = new(@"\bSELECT(\s+(?:DISTINCT|ALL))?\s+TOP\s*(?:\(([^()]*)\)|(\d+|@\w+))(\s+PERCENT)?", I);
    static readonly Regex TablePk = new(@",\s*(?:CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*\([^)]*\)", I);
    const string Mods = @"(?:\s+(?:NOT\s+NULL|PRIMARY\s+KEY|(?:NON)?CLUSTERED))*";
    static readonly (Regex, string)[] Rules =
    [
        (new(@"\bDEFAULT\s+((?:GETDATE|NEWID)\s*\(\s*\))", I), "DEFAULT ($1)"),
        (new(@"\bGETDATE\s*\(\s*\)", I), "datetime('now','localtime')"),
        (new(@"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", I), "last_insert_rowid()"),
        (new(@"@@ROWCOUNT\b", I), "changes()"),
        (new(@"\bISNULL\s*\(", I), "IFNULL("),
        (new(@"\bLEN\s*\(", I), "LENGTH("),
        (new(@"\bNEWID\s*\(\s*\)", I), "lower(hex(randomblob(16)))"),
        (new(@"(?<![\w\]])(?:\[dbo\]|dbo)\.", I), ""),
        (new(@"\(\s*MAX\s*\)", I), ""),
        (new(@"(?<!\w)\[?(?:BIG)?INT(?:EGER)?\]?" + Mods + @"\s+IDENTITY\b(?:\s*\(\s*\d+\s*,\s*\d+\s*\))?" + Mods, I), "INTEGER PRIMARY KEY AUTOINCREMENT"),
        (new(@"\s(?:NON)?CLUSTERED\b", I), ""),
        (new("(\u0001\\d+\u0002)\\s*\\+", I), "$1 ||"),
        (new("\\+\\s*(\u0001\\d+\u0002)", I), "|| $1"),
    ];

    // comments (dropped), [identifiers] (kept), literals with an optional N prefix (masked)
    static readonly Regex Lex = new(@"--[^\n]*|/\*.*?(?:\*/|$)|\[[^\]]*\]?|(?:(?<!\w)[Nn])?'(?:[^']|'')*'?", RegexOptions.Singleline);

    public static string Mask(string s, List<string> lits) => Lex.Replace(s, x =>
    {
        if (x.Value[0] is '-' or '/' or '[')
        {
            return x.Value[0] == '[' ? x.Value : x.Value[0] == '/' ? " " : "";
        }
        lits.Add(x.Value.TrimStart('N', 'n'));
        return $"\u0001{lits.Count - 1}\u0002";
    });

    public static string Unmask(string m, List<string> lits) =>
        Regex.Replace(m, "\u0001(\\d+)\u0002", x => lits[int.Parse(x.Groups[1].Value)]);

    public static List<string> Split(string m)
    {
        var list = new List<string>();
        int depth = 0, start = 0;
        for (int i = 0; i <= m.Length; i++)
        {
            char c = i < m.Length ? m[i] : ';';
            if (c == '(')
            {
                depth++;
            }
            else if (c == ')')
            {
                depth--;
            }
            else if (depth <= 0 && (c == ';' || c == '\n' && NewStatement(m, i + 1, m[start..i])))
            {
                string s = m[start..i].Trim();
                if (s.Length > 0)
                {
                    list.Add(s);
                }
                start = i + 1;
                depth = 0;
            }
        }
        return list;
    }

    static bool NewStatement(string m, int at, string cur)
    {
        var x = LineStart.Match(m, at);
        if (!x.Success || cur.Trim().Length == 0)
        {
            return false;
        }
        return x.Groups[1].Value.ToUpperInvariant() switch
        {
            "SELECT" => !Regex.IsMatch(cur, @"\b(?:UNION|ALL|EXCEPT|INTERSECT|AS)\s*$", I)
                && !Regex.IsMatch(cur, @"^\s*(?:WITH\b|INSERT\b(?!.*\b(?:VALUES|SELECT)\b))", I),
            "SET" => !Regex.IsMatch(cur, @"^\s*UPDATE\b(?!.*\bSET\b)", I),
            _ => true,
        };
    }

    // Arguments of a call whose '(' is just before i, split on top-level commas; end = index of ')'.
    public static List<string> Args(string m, int i, out int end)
    {
        var args = new List<string>();
        int depth = 0, s = i;
        for (; i < m.Length; i++)
        {
            char c = m[i];
            if (c == '(')
            {
                depth++;
            }
            else if (c == ')' && depth-- == 0)
            {
                break;
            }
            else if (c == ',' && depth == 0)
            {
                args.Add(m[s..i].Trim());
                s = i + 1;
            }
        }
        args.Add(m[s..i].Trim());
        end = i;
        return args;
    }

    public static string Rewrite(string m)
    {
        if (Skip.IsMatch(m))
        {
            return "";
        }
        foreach (var (re, rep) in Rules)
        {
            m = re.Replace(m, rep);
        }
        if (m.Contains("AUTOINCREMENT"))
        {
            m = TablePk.Replace(m, "");
        }
        for (var x = Funcs.Match(m); x.Success; x = Funcs.Match(m))
        {
            var a = Args(m, x.Index + x.Length, out int end);
            string f = x.Groups[1].Value.ToUpperInvariant(), r;
            if (f == "CONVERT")
            {
                var len = Regex.Match(a[0], @"^\[?N?(?:VAR)?CHAR\]?\s*\(\s*(\d+)\s*\)$", I);
                r = len.Success ? $"substr(CAST({a[1]} AS TEXT), 1, {len.Groups[1].Value})" : $"CAST({a[1]} AS {a[0]})";
            }
            else
            {
                string u = a[0].ToLowerInvariant();
                (string unit, string fmt, int div) = u switch
                {
                    "year" or "yy" or "yyyy" => ("years", "", 0),
                    "month" or "mm" or "m" => ("months", "", 0),
                    "hour" or "hh" => ("hours", "%Y-%m-%d %H:00:00", 3600),
                    "minute" or "mi" or "n" => ("minutes", "%Y-%m-%d %H:%M:00", 60),
                    "second" or "ss" or "s" => ("seconds", "%Y-%m-%d %H:%M:%S", 1),
                    _ => ("days", "%Y-%m-%d", 86400),
                };
                string Part(string p, string v) => $"strftime('{p}', replace({v}, '/', '-'))";
                r = f == "DATEADD" ? $"datetime({a[2]}, ({a[1]}) || ' {unit}')"
                    : div > 0 ? $"((strftime('%s', {Part(fmt, a[2])}) - strftime('%s', {Part(fmt, a[1])})) / {div})"
                    : unit == "years" ? $"({Part("%Y", a[2])} - {Part("%Y", a[1])})"
                    : $"(({Part("%Y", a[2])} - {Part("%Y", a[1])}) * 12 + {Part("%m", a[2])} - {Part("%m", a[1])})";
            }
            m = m[..x.Index] + r + m[Math.Min(end + 1, m.Length)..];
        }
        for (var x = Top.Match(m); x.Success; x = Top.Match(m))
        {
            Args(m, x.Index + x.Length, out int i);
            string limit = x.Groups[4].Success ? "" : $" LIMIT {(x.Groups[2].Success ? $"({x.Groups[2].Value})" : x.Groups[3].Value)}";
            m = m[..x.Index] + "SELECT" + x.Groups[1].Value + m[(x.Index + x.Length)..i].TrimEnd() + limit + m[i..];
        }
        return m;
    }

    public static string ProcName(string name) => name.Replace("[", "").Replace("]", "").Split('.')[^1].ToLowerInvariant();
}

// One SQLite connection per TDS connection; all access is serialized through Gate by the caller.
sealed class Db : IDisposable
{
    public static readonly object Gate = new();
    public static string File = "";
    readonly SqliteConnection conn = new($"Data Source={File}");

    public Db() => conn.Open();

    sqlite3 H => conn.Handle!;

    public void Dispose() => conn.Dispose();

    public void Batch(string tsql, Dictionary<string, object?> p, List<Result> res)
    {
        var lits = new List<string>();
        string m = Sql.Mask(tsql, lits);
        var proc = Sql.Proc.Match(m);
        if (proc.Success)
        {
            SaveProc(proc, lits);
            res.Add(new Result(null, null, null, -1, 0));
            return;
        }
        foreach (string s in Sql.Split(m))
        {
            string q = Sql.Unmask(Sql.Rewrite(s), lits).Trim();
            if (q.Length > 0)
            {
                res.Add(Run(q, p));
            }
        }
    }

    public void Call(string name, Dictionary<string, object?> args, List<Result> res)
    {
        var rows = Run("SELECT params, body FROM __procs WHERE name = @n", new() { ["n"] = Sql.ProcName(name) }).Rows!;
        if (rows.Count == 0)
        {
            throw new DbError($"Could not find stored procedure '{name}'.");
        }
        var p = new Dictionary<string, object?>(args);
        foreach (string d in ((string)rows[0][0]!).Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            var kv = d.Split('\t', 2);
            if (!p.ContainsKey(kv[0]))
            {
                var r = new List<Result>();
                Batch("SELECT " + kv[1], new(), r);
                p[kv[0]] = r[0].Rows![0][0];
            }
        }
        Batch((string)rows[0][1]!, p, res);
    }

    void SaveProc(Match x, List<string> lits)
    {
        var ps = new StringBuilder();
        string a = x.Groups[2].Value.Trim();
        a = a.StartsWith('(') && a.EndsWith(')') ? a[1..^1] : a;
        foreach (string d in Sql.Args(a, 0, out _))
        {
            var y = Sql.Param.Match(d);
            if (y.Success)
            {
                ps.Append(y.Groups[1].Value.ToLowerInvariant()).Append('\t');
                ps.Append(y.Groups[2].Success ? Sql.Unmask(y.Groups[2].Value, lits) : "NULL").Append('\n');
            }
        }
        string body = Regex.Replace(x.Groups[3].Value, @"^\s*BEGIN\b(.*)\bEND\s*;?\s*$", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        Run("INSERT OR REPLACE INTO __procs(name, params, body) VALUES (@n, @p, @b)",
            new() { ["n"] = Sql.ProcName(x.Groups[1].Value), ["p"] = ps.ToString(), ["b"] = Sql.Unmask(body, lits) });
    }

    Result Run(string q, Dictionary<string, object?> p)
    {
        if (raw.sqlite3_prepare_v2(H, q, out sqlite3_stmt st) != raw.SQLITE_OK)
        {
            throw Fail(q);
        }
        using (st)
        {
            for (int i = raw.sqlite3_bind_parameter_count(st); i > 0; i--)
            {
                string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string() ?? "?";
                p.TryGetValue(name[1..].ToLowerInvariant(), out object? v);
                _ = v switch
                {
                    null => raw.sqlite3_bind_null(st, i),
                    long l => raw.sqlite3_bind_int64(st, i, l),
                    double d => raw.sqlite3_bind_double(st, i, d),
                    byte[] b => raw.sqlite3_bind_blob(st, i, b),
                    _ => raw.sqlite3_bind_text(st, i, v.ToString()),
                };
            }
            int n = raw.sqlite3_column_count(st), rc;
            var rows = new List<object?[]>();
            while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
            {
                var row = new object?[n];
                for (int i = 0; i < n; i++)
                {
                    row[i] = raw.sqlite3_column_type(st, i) switch
                    {
                        raw.SQLITE_INTEGER => raw.sqlite3_column_int64(st, i),
                        raw.SQLITE_FLOAT => raw.sqlite3_column_double(st, i),
                        raw.SQLITE_TEXT => raw.sqlite3_column_text(st, i).utf8_to_string(),
                        raw.SQLITE_BLOB => raw.sqlite3_column_blob(st, i).ToArray(),
                        _ => null,
                    };
                }
                rows.Add(row);
            }
            if (rc != raw.SQLITE_DONE)
            {
                throw Fail(q);
            }
            if (n > 0)
            {
                var names = Enumerable.Range(0, n).Select(i => raw.sqlite3_column_name(st, i).utf8_to_string()).ToArray();
                var decl = Enumerable.Range(0, n).Select(i => raw.sqlite3_column_decltype(st, i).utf8_to_string()).ToArray();
                return new Result(names, decl, rows, rows.Count, 0xC1);
            }
            string w = Regex.Match(q, @"^\w+").Value.ToUpperInvariant();
            int cmd = w switch { "INSERT" or "REPLACE" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
            return new Result(null, null, null, cmd == 0 ? -1 : raw.sqlite3_changes(H), cmd);
        }
    }

    DbError Fail(string q) => new($"{raw.sqlite3_errmsg(H).utf8_to_string()} (in: {q})");
}
