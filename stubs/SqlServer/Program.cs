// SqlServer stand-in: a stand-in for SQL Server, for running the site and its tests where no SQL
// Server can be had. A TDS 7.4 server on 127.0.0.1 (no TLS: PRELOGIN says ENCRYPT_NOT_SUP) that
// hands each statement on to SQLite.
//   dotnet SqlServer.dll --port 1433 --db run/evretix.db --schema db
// A new db file is filled from <schema>/*.sql (ordinal name order, batches split on lines "GO");
// then it prints "listening on 127.0.0.1:<port>".
//
// T-SQL -> SQLite rewrites (outside string literals; comments dropped):
//   SELECT [DISTINCT] TOP n | TOP (n) ... -> SELECT ... LIMIT n (at the end of the statement or
//     of the enclosing parentheses)
//   GETDATE() -> datetime('now','localtime') (DEFAULT GETDATE() gets parentheses)
//   DATEDIFF(unit, a, b) -> boundaries crossed, via strftime (year/month/day/hour/minute/second);
//     a date written with '/' (yyyy/MM/dd) reads as one with '-'
//   DATEADD(unit, n, d) -> datetime(d, n || ' units')
//   CONVERT(type, x [, style]) -> CAST(x AS type), or substr(.., 1, n) for (n)(var)char(n)
//   SCOPE_IDENTITY(), @@IDENTITY -> last_insert_rowid(); @@ROWCOUNT -> changes()
//   ISNULL( -> IFNULL(; LEN( -> LENGTH(; NEWID() -> lower(hex(randomblob(16)))
//   N'..' -> '..'; dropped: dbo. / [dbo]. prefixes, (MAX), CLUSTERED / NONCLUSTERED
//   'literal' + x and x + 'literal' -> || (only next to a string literal)
//   [BIG]INT IDENTITY[(s,i)] [NOT NULL] [PRIMARY KEY] -> INTEGER PRIMARY KEY AUTOINCREMENT
//     (and the table's own PRIMARY KEY (..) clause is dropped)
//   SET <option> [table] ON|OFF, USE db, BEGIN TRAN, COMMIT, ROLLBACK -> ignored: there are no
//     transactions, each statement commits at once (transaction manager requests are acknowledged)
//   CREATE|ALTER PROC[EDURE] name @p type [= default] [OUTPUT], ... AS [BEGIN] ... [END] -> kept
//     in table __procs(name, params, body), run when called by RPC; missing params get their
//     default or NULL. Bodies hold plain statements (no DECLARE / IF / SET @x / EXEC).
// Statements split on ';' and on a new line starting INSERT/UPDATE/DELETE/SELECT/SET/CREATE/DROP/
// ALTER (except INSERT..SELECT, UPDATE..SET, UNION/AS SELECT). Result column types come from the
// declared type, else from the values. Errors: SQL error 50000, class 16, SQLite's message.
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace SqlServer;

static class Program
{
    static async Task<int> Main(string[] args)
    {
        string Arg(string name, string def)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : def;
        }
        int port = int.Parse(Arg("--port", "1433"));
        string path = Path.GetFullPath(Arg("--db", "run/evretix.db"));
        string schema = Arg("--schema", "db");
        Db.File = path;
        bool fresh = !File.Exists(path);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        try
        {
            using var db = new Db();
            db.Batch("CREATE TABLE IF NOT EXISTS __procs(name TEXT PRIMARY KEY, params TEXT, body TEXT)", new(), new());
            var files = fresh && Directory.Exists(schema) ? Directory.GetFiles(schema, "*.sql") : [];
            Array.Sort(files, (a, b) => string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b)));
            foreach (string f in files)
            {
                foreach (string batch in Sql.Go.Split(File.ReadAllText(f)))
                {
                    db.Batch(batch, new(), new());
                }
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"schema failed: {e.Message}");
            if (fresh)
            {
                SqliteConnection.ClearAllPools();
                File.Delete(path);
            }
            return 1;
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        try
        {
            listener.Start();
        }
        catch (SocketException e)
        {
            Console.Error.WriteLine($"cannot listen on 127.0.0.1:{port}: {e.Message}");
            return 2;
        }
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => new Tds(client).Run());
        }
    }
}
