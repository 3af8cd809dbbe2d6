// Part of the stand-in for Microsoft SQL Server for the MagicShopper shop: rewrites the T-SQL that the shop sends into
// PostgreSQL, one statement at a time. It covers only what the shop's code and SQL scripts use: SELECT TOP n,
// @@IDENTITY, GETDATE(), SET IDENTITY_INSERT, INFORMATION_SCHEMA.TABLES, case-insensitive LIKE, COUNT(*) as int,
// bit columns given 1/0, the CREATE TABLE types (IDENTITY, datetime, nvarchar, ntext, bit, float), and the primary key
// order of a one-table query without ORDER BY.
// Text columns become citext, so that = and ORDER BY ignore case as under SQL Server's default collation.
using System.Text.RegularExpressions;

static class TSql
{
    public class Statement
    {
        public string Sql;                // null: select @@IDENTITY (answered by the session itself)
        public string OverridingSql;      // an INSERT with OVERRIDING SYSTEM VALUE, for SET IDENTITY_INSERT ON
        public string InsertTable;        // the target of an INSERT
        public string IdentityInsert;     // SET IDENTITY_INSERT <table> ON|OFF
        public bool On;
        public Dictionary<string, string> Names = new();   // lower case -> spelling in the text, for result columns
    }

    static readonly Regex Token = new(
        @"\s+|--[^\n]*|/\*.*?\*/|'(?:[^']|'')*'|""[^""]*""|[A-Za-z_@#][\w@#$]*|\d+(?:\.\d*)?(?:[eE][-+]?\d+)?|::|<>|!=|<=|>=|\|\||.",
        RegexOptions.Singleline);

    const string Tables = "(select c.relname::varchar as table_name, 'BASE TABLE'::varchar as table_type from pg_class c " +
        "join pg_namespace n on n.oid = c.relnamespace where n.nspname = 'public' and c.relkind in ('r', 'p') order by c.oid) as tables";

    static bool Blank(string t) => t.Length == 0 || char.IsWhiteSpace(t[0]) || t.StartsWith("--") || t.StartsWith("/*");
    static bool Is(List<string> t, int i, string word) => i >= 0 && i < t.Count && string.Equals(t[i], word, StringComparison.OrdinalIgnoreCase);
    static int Next(List<string> t, int i) { do i++; while (i < t.Count && Blank(t[i])); return i < t.Count ? i : -1; }
    static int Prev(List<string> t, int i) { do i--; while (i >= 0 && Blank(t[i])); return i; }
    static bool Comparison(List<string> t, int i) => i >= 0 && i < t.Count && (t[i] == "=" || t[i] == "<>" || t[i] == "!=");

    static int Close(List<string> t, int open)   // index of the ')' matching t[open] == "("
    {
        for (int i = open, depth = 0; i < t.Count; i++)
            if (t[i] == "(") depth++;
            else if (t[i] == ")" && --depth == 0) return i;
        return t.Count - 1;
    }

    // Splits a batch at ';', before SET IDENTITY_INSERT / SET FMTONLY / SET NO_BROWSETABLE and after
    // SET IDENTITY_INSERT t ON|OFF, which T-SQL allows without ';', and translates each statement.
    public static List<Statement> Translate(string batch, Func<string, string> primaryKey)
    {
        var all = Token.Matches(batch).Select(m => m.Value).ToList();
        var parts = new List<List<string>> { new() };
        for (int i = 0, depth = 0; i < all.Count; i++)
        {
            if (all[i] == "(") depth++;
            else if (all[i] == ")") depth--;
            if (depth == 0 && all[i] == ";") { parts.Add(new()); continue; }
            if (depth == 0 && Is(all, i, "set") && parts[^1].Any(x => !Blank(x)) &&
                (Is(all, Next(all, i), "identity_insert") || Is(all, Next(all, i), "fmtonly") || Is(all, Next(all, i), "no_browsetable")))
                parts.Add(new());
            parts[^1].Add(all[i]);
            var words = parts[^1].Where(x => !Blank(x)).ToList();   // SET IDENTITY_INSERT t ON|OFF ends there
            if (words.Count == 4 && Is(words, 1, "identity_insert") && (Is(words, 3, "on") || Is(words, 3, "off")))
                parts.Add(new());
        }
        var result = new List<Statement>();
        foreach (var p in parts)
            if (p.Any(x => !Blank(x)) && One(p, primaryKey) is Statement s) result.Add(s);
        return result;
    }

    static Statement One(List<string> t, Func<string, string> primaryKey)
    {
        var s = new Statement();
        foreach (var w in t)
            if ((char.IsLetter(w[0]) || w[0] == '_') && !s.Names.ContainsKey(w.ToLowerInvariant())) s.Names[w.ToLowerInvariant()] = w;
        int first = Next(t, -1), second = Next(t, first);
        if (Is(t, first, "set"))
        {
            if (Is(t, second, "fmtonly") || Is(t, second, "no_browsetable")) return null;   // FillSchema's wrapping
            if (Is(t, second, "identity_insert"))
            {
                int table = Next(t, second);
                return new Statement { IdentityInsert = t[table], On = Is(t, Next(t, table), "on") };
            }
        }
        if (Is(t, first, "select") && Is(t, second, "@@identity") && Next(t, second) < 0) return s;

        bool ddl = Is(t, first, "create") || Is(t, first, "alter");
        bool insert = Is(t, first, "insert"), values = false;
        int overriding = -1;
        for (int i = 0; i < t.Count; i++)
        {
            string low = t[i].ToLowerInvariant();
            int next = Next(t, i), prev = Prev(t, i);
            if (low == "getdate" && next >= 0 && t[next] == "(")
            {
                for (int j = next, end = Close(t, next); j <= end; j++) t[j] = "";
                t[i] = "LOCALTIMESTAMP";
            }
            else if (low == "like") t[i] = "ILIKE";
            else if (low == "count" && next >= 0 && t[next] == "(") t[Close(t, next)] = ")::int";
            else if (low == "information_schema" && next >= 0 && t[next] == "." && Is(t, Next(t, next), "tables"))
            {
                t[Next(t, next)] = t[next] = "";
                t[i] = Tables;
            }
            else if ((low == "0" || low == "1") &&
                     (Comparison(t, prev) || Comparison(t, next) || Is(t, prev, "default") ||
                      values && prev >= 0 && (t[prev] == "(" || t[prev] == ",") && next >= 0 && (t[next] == "," || t[next] == ")")))
                t[i] = "'" + t[i] + "'";   // an untyped literal also converts to boolean (bit)
            else if (insert && (low == "values" || low == "select") && overriding < 0 && Depth(t, i) == 0)
            {
                overriding = i;
                values = low == "values";
            }
            else if (ddl)
            {
                switch (low)
                {
                    case "nvarchar":
                        if (next >= 0 && t[next] == "(") for (int j = next, end = Close(t, next); j <= end; j++) t[j] = "";
                        t[i] = "citext";
                        break;
                    case "ntext": t[i] = "citext"; break;
                    case "datetime": t[i] = "timestamp"; break;
                    case "bit": t[i] = "boolean"; break;
                    case "float": t[i] = "double precision"; break;
                    case "identity":
                        if (next >= 0 && t[next] == "(") for (int j = next, end = Close(t, next); j <= end; j++) t[j] = "";
                        t[i] = "GENERATED ALWAYS AS IDENTITY";   // the shop uses IDENTITY(1,1) only
                        break;
                }
            }
        }
        // SELECT TOP n ... becomes SELECT ... LIMIT n at the end of the same query (statement or parenthesized subquery).
        // A plain query of one table without ORDER BY gets ORDER BY its primary key: SQL Server returns such rows in
        // clustered key order, and the shop relies on that (lookups).
        for (int i = 0; i < t.Count; i++)
        {
            if (!Is(t, i, "select")) continue;
            int end = i + 1;
            for (int depth = 0; end < t.Count; end++)
                if (t[end] == "(") depth++;
                else if (t[end] == ")" && depth-- == 0) break;
            string tail = Is(t, first, "select") ? KeyOrder(t, i, end, primaryKey) : "";
            int top = Next(t, i), n = Next(t, top);
            if (Is(t, top, "top") && n >= 0)
            {
                tail += " LIMIT " + t[n] + " ";
                t[top] = t[n] = "";
            }
            if (tail.Length == 0) continue;
            t.Insert(end, tail);
            if (end <= overriding) overriding++;
        }
        s.Sql = string.Concat(t);
        if (insert)
        {
            int into = Next(t, first);
            s.InsertTable = t[Is(t, into, "into") ? Next(t, into) : into];
            if (overriding >= 0)
                s.OverridingSql = string.Concat(t.Take(overriding)) + "OVERRIDING SYSTEM VALUE " + string.Concat(t.Skip(overriding));
        }
        return s;
    }

    static string KeyOrder(List<string> t, int select, int end, Func<string, string> primaryKey)
    {
        int from = -1;
        for (int i = select + 1, depth = 0; i < end; i++)
            if (t[i] == "(") depth++;
            else if (t[i] == ")") depth--;
            else if (depth == 0)
                switch (t[i].ToLowerInvariant())
                {
                    case "order": case "group": case "union": case "distinct": case "join": case "having": return "";
                    case "count": case "max": case "min": case "sum": case "avg": if (from < 0) return ""; break;
                    case "from": if (from < 0) from = i; break;
                }
        int table = Next(t, from), after = Next(t, table);
        if (from < 0 || table < 0 || table >= end || !char.IsLetter(t[table][0])) return "";
        if (after >= 0 && after < end && !Is(t, after, "where"))   // an alias may follow the table
        {
            if (!char.IsLetter(t[after][0])) return "";
            after = Next(t, after);
            if (after >= 0 && after < end && !Is(t, after, "where")) return "";
        }
        string key = primaryKey(t[table]);
        return key == null ? "" : " ORDER BY \"" + key + "\"";
    }

    static int Depth(List<string> t, int at)
    {
        int depth = 0;
        for (int i = 0; i < at; i++)
            if (t[i] == "(") depth++;
            else if (t[i] == ")") depth--;
        return depth;
    }
}
