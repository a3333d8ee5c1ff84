// Stand-in for SQL Server (see README, "Stand-ins"): turns the T-SQL forms that the project's given SQL uses
// into MariaDB's (brackets, dbo., TOP, table hints, string "+", GETDATE, ISNULL, CONVERT, DATEADD, UPDATE ... FROM,
// EXEC, DECLARE, #temp tables, ...) and numbers OLE DB "?" markers as named parameters. The given SQL stays as it
// is in the code; this runs on each command before MySqlConnector sends it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    internal enum TokenKind { Space, Str, Ident, Word, Num, Param, Var, Punct, Group }

    internal sealed class Token
    {
        public TokenKind Kind;
        public string Text;
        public List<Token> Kids;

        public Token(TokenKind kind, string text) { Kind = kind; Text = text; }

        public bool Is(string word) { return Kind == TokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }

        public bool IsPunct(string p) { return Kind == TokenKind.Punct && Text == p; }

        public static Token Group(List<Token> kids) { return new Token(TokenKind.Group, null) { Kids = kids }; }
    }

    /// <summary>Tells the rewriter whether a parameter marker stands for a string.</summary>
    internal interface IParameterTypes
    {
        bool IsStringPositional(int index);
        bool IsStringNamed(string name);
    }

    internal static class SqlRewriter
    {
        public const string PositionalPrefix = "@p__";

        static readonly HashSet<string> NotFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "IN", "EXISTS", "VALUES", "AS", "ON", "AND", "OR", "NOT", "WHEN", "THEN", "ELSE", "SELECT", "WHERE", "FROM",
            "JOIN", "INTO", "SET", "BY", "IS", "LIKE", "BETWEEN", "CASE", "END", "UNION", "ALL", "HAVING", "WITH", "OVER", "TOP", "RETURN", "IF", "USING" };

        static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "SUBSTRING", "LEFT", "RIGHT", "REPLACE", "SPACE", "CHAR", "NCHAR",
            "STR", "CONCAT", "REPLICATE", "REPEAT", "STUFF", "QUOTENAME", "FORMAT", "DATENAME", "REVERSE", "DATE_FORMAT", "LPAD", "RPAD" };

        static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "NOLOCK", "ROWLOCK", "UPDLOCK", "READPAST", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "READUNCOMMITTED",
            "READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "XLOCK", "NOWAIT" };

        /// <summary>Words that MariaDB reserves and T-SQL does not, which the code uses as names.</summary>
        static readonly HashSet<string> MariaDbReserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "CONDITION", "RANGE", "ROWS", "USAGE", "SIGNAL", "LEAVE", "LOOP", "LINES", "LOAD", "LOCK", "LONG", "MATCH", "OUT", "READS",
            "RELEASE", "RENAME", "REQUIRE", "SCHEMA", "SEPARATOR", "SQL", "SSL", "STARTING", "TERMINATED", "UNDO", "UNLOCK", "XOR", "ZEROFILL",
            "ACCESSIBLE", "CHANGE", "DELAYED", "EACH", "ENCLOSED", "ESCAPED", "FORCE", "GENERAL", "IGNORE", "INFILE", "INOUT", "KEYS", "LINEAR",
            "LOCALTIME", "MAXVALUE", "MODIFIES", "OPTIMIZE", "OPTIONALLY", "OUTFILE", "PURGE", "READ", "RECURSIVE", "RESIGNAL", "SPECIFIC",
            "SPATIAL", "SENSITIVE", "UNSIGNED", "WRITE", "INTERVAL", "DIV", "MOD", "REGEXP", "RLIKE", "ITERATE", "REPEAT", "RETURNING", "ELSEIF",
            "EXIT", "LIMIT", "SQLSTATE", "SQLEXCEPTION", "SQLWARNING", "STRAIGHT_JOIN", "OFFSET" };

        static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "year", "YEAR" }, { "yy", "YEAR" }, { "yyyy", "YEAR" }, { "quarter", "QUARTER" }, { "qq", "QUARTER" }, { "q", "QUARTER" },
            { "month", "MONTH" }, { "mm", "MONTH" }, { "m", "MONTH" }, { "day", "DAY" }, { "dd", "DAY" }, { "d", "DAY" },
            { "dayofyear", "DAY" }, { "dy", "DAY" }, { "y", "DAY" }, { "week", "WEEK" }, { "wk", "WEEK" }, { "ww", "WEEK" },
            { "weekday", "DAY" }, { "dw", "DAY" }, { "hour", "HOUR" }, { "hh", "HOUR" }, { "minute", "MINUTE" }, { "mi", "MINUTE" },
            { "n", "MINUTE" }, { "second", "SECOND" }, { "ss", "SECOND" }, { "s", "SECOND" }, { "millisecond", "MICROSECOND" }, { "ms", "MICROSECOND" } };

        /// <summary>Rewrites one command text. Positional "?" markers become @p__0, @p__1, ... in their order.</summary>
        public static string Rewrite(string sql, IParameterTypes types)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            int position = 0;
            List<Token> tokens = Nest(Tokenize(sql), ref position);
            int marker = 0;
            NumberMarkers(tokens, ref marker);
            return Join(Statements(tokens, types));
        }

        /// <summary>Strips brackets, dbo. and #temp names from an object name (a procedure or a bulk copy target).</summary>
        public static string ObjectName(string name)
        {
            int position = 0;
            List<Token> tokens = Nest(Tokenize(name), ref position);
            RewriteLevel(tokens, null, false);
            return Join(tokens).Replace("`", "").Trim();
        }

        #region Tokens

        static List<Token> Tokenize(string s)
        {
            var list = new List<Token>();
            int i = 0, n = s.Length;
            while (i < n) {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c)) {
                    while (i < n && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Token(TokenKind.Space, s.Substring(start, i - start)));
                } else if (c == '-' && i + 1 < n && s[i + 1] == '-') {
                    while (i < n && s[i] != '\n') i++;
                    list.Add(new Token(TokenKind.Space, " "));
                } else if (c == '/' && i + 1 < n && s[i + 1] == '*') {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    list.Add(new Token(TokenKind.Space, " "));
                } else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'')) {
                    if (c != '\'') { i++; start = i; }
                    i++;
                    while (i < n) {
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { i += 2; continue; } i++; break; }
                        i++;
                    }
                    list.Add(new Token(TokenKind.Str, s.Substring(start, i - start)));
                } else if (c == '[' || c == '"' || c == '`') {
                    char close = c == '[' ? ']' : c;
                    int end = s.IndexOf(close, i + 1);
                    if (end < 0) end = n - 1;
                    list.Add(new Token(TokenKind.Ident, s.Substring(i + 1, end - i - 1)));
                    i = end + 1;
                } else if (char.IsLetter(c) || c == '_' || c == '#') {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    list.Add(new Token(TokenKind.Word, s.Substring(start, i - start)));
                } else if (c == '@') {
                    i++;
                    if (i < n && s[i] == '@') i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    list.Add(new Token(TokenKind.Var, s.Substring(start, i - start)));
                } else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1]))) {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    list.Add(new Token(TokenKind.Num, s.Substring(start, i - start)));
                } else if (c == '?') {
                    i++;
                    list.Add(new Token(TokenKind.Param, "?"));
                } else {
                    string two = i + 1 < n ? s.Substring(i, 2) : null;
                    // T-SQL takes "> =" and "< =" (white space inside the operator) as ">=" and "<=".
                    int k = i + 1;
                    while ((c == '<' || c == '>') && k < n && (s[k] == ' ' || s[k] == '\t')) k++;
                    if (k > i + 1 && k < n && s[k] == '=') { two = c + "="; i = k - 1; }
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == ":=" || two == "+=" || two == "-=") {
                        i += 2;
                        list.Add(new Token(TokenKind.Punct, two));
                    } else {
                        i++;
                        list.Add(new Token(TokenKind.Punct, c.ToString()));
                    }
                }
            }
            return list;
        }

        static List<Token> Nest(List<Token> flat, ref int position)
        {
            var level = new List<Token>();
            while (position < flat.Count) {
                Token t = flat[position++];
                if (t.IsPunct("(")) {
                    level.Add(Token.Group(Nest(flat, ref position)));
                } else if (t.IsPunct(")")) {
                    return level;
                } else {
                    level.Add(t);
                }
            }
            return level;
        }

        static void NumberMarkers(List<Token> level, ref int marker)
        {
            foreach (Token t in level) {
                if (t.Kind == TokenKind.Group) NumberMarkers(t.Kids, ref marker);
                else if (t.Kind == TokenKind.Param) { t.Kind = TokenKind.Var; t.Text = PositionalPrefix + marker.ToString(CultureInfo.InvariantCulture); marker++; }
            }
        }

        static string Join(List<Token> level)
        {
            var sb = new StringBuilder();
            Append(sb, level);
            return sb.ToString();
        }

        static void Append(StringBuilder sb, List<Token> level)
        {
            foreach (Token t in level) {
                switch (t.Kind) {
                    case TokenKind.Group: sb.Append('('); Append(sb, t.Kids); sb.Append(')'); break;
                    case TokenKind.Ident: sb.Append('`').Append(t.Text.Replace("`", "``")).Append('`'); break;
                    default: sb.Append(t.Text); break;
                }
            }
        }

        static Token W(string text) { return new Token(TokenKind.Word, text); }
        static Token P(string text) { return new Token(TokenKind.Punct, text); }
        static Token S(string text) { return new Token(TokenKind.Space, text); }

        /// <summary>Index of the next token that is not white space, or -1.</summary>
        static int Next(List<Token> level, int i)
        {
            for (i++; i < level.Count; i++) if (level[i].Kind != TokenKind.Space) return i;
            return -1;
        }

        static int Prev(List<Token> level, int i)
        {
            for (i--; i >= 0; i--) if (level[i].Kind != TokenKind.Space) return i;
            return -1;
        }

        static bool IsName(Token t) { return t != null && (t.Kind == TokenKind.Word || t.Kind == TokenKind.Ident); }

        /// <summary>Splits a level at its top commas, each part trimmed of white space.</summary>
        static List<List<Token>> SplitCommas(List<Token> level)
        {
            var parts = new List<List<Token>> { new List<Token>() };
            foreach (Token t in level) {
                if (t.IsPunct(",")) parts.Add(new List<Token>());
                else parts[parts.Count - 1].Add(t);
            }
            foreach (var p in parts) {
                while (p.Count > 0 && p[0].Kind == TokenKind.Space) p.RemoveAt(0);
                while (p.Count > 0 && p[p.Count - 1].Kind == TokenKind.Space) p.RemoveAt(p.Count - 1);
            }
            return parts;
        }

        static List<Token> JoinCommas(IEnumerable<List<Token>> parts)
        {
            var list = new List<Token>();
            foreach (var p in parts) {
                if (list.Count > 0) { list.Add(P(",")); list.Add(S(" ")); }
                list.AddRange(p);
            }
            return list;
        }

        #endregion

        #region Rewrites

        static void RewriteLevel(List<Token> level, IParameterTypes types, bool full)
        {
            foreach (Token t in level) if (t.Kind == TokenKind.Group) RewriteLevel(t.Kids, types, full);

            RemoveSchemaNames(level);
            RenameTempTables(level);
            if (!full) return;
            QuoteNames(level);
            RemoveTableHints(level);
            Functions(level);
            Concatenations(level, types);
            NullIfNumber(level, types);
            Top(level);
            Variables(level);
            List<Token> output = Output(level);
            UpdateFrom(level);
            DeleteFrom(level);
            Returning(level, output);
            Exec(level);
            Declare(level);
            SelectInto(level);
            Settings(level);
        }

        /// <summary>
        /// T-SQL runs statements one after the other without a ";" between them, and steers them with IF/ELSE, WHILE,
        /// BEGIN ... END and RETURN; MariaDB needs the ";" and writes IF ... THEN ... END IF inside a compound statement.
        /// The top level is rebuilt statement by statement, and wrapped in BEGIN NOT ATOMIC ... END when it steers.
        /// </summary>
        static List<Token> Statements(List<Token> level, IParameterTypes types)
        {
            TableVariables(level);
            bool steers = level.Any(t => t.Is("IF") || t.Is("WHILE") || t.Is("RETURN")
                || t.Is("BEGIN") && Next(level, level.IndexOf(t)) >= 0 && !IsTransactionWord(level[Next(level, level.IndexOf(t))]));
            var output = new List<Token>();
            int i = 0;
            while (i < level.Count) {
                int before = i;
                i = Statement(level, i, output, types);
                if (i == before) i++;
            }
            // A statement that a rewrite ended with its own ";" is not followed by an empty one, which a compound statement refuses.
            var kept = new List<Token>();
            Token last = null;
            foreach (Token t in output) {
                if (t.IsPunct(";") && last != null && last.IsPunct(";")) continue;
                kept.Add(t);
                if (t.Kind != TokenKind.Space) last = t;
            }
            output = kept;
            if (!steers) return output;
            // MariaDB takes no label on the top-level block; RETURN leaves the labelled block inside it.
            var block = new List<Token> { W("BEGIN NOT ATOMIC batch: BEGIN"), S(" ") };
            block.AddRange(output);
            block.Add(S(" "));
            block.Add(W("END; END"));
            return block;
        }

        static bool IsTransactionWord(Token t) { return t.Is("TRAN") || t.Is("TRANSACTION"); }

        /// <summary>Writes the statement that starts at or after <paramref name="i"/> and returns the index after it.</summary>
        static int Statement(List<Token> level, int i, List<Token> output, IParameterTypes types)
        {
            while (i < level.Count && (level[i].Kind == TokenKind.Space || level[i].IsPunct(";"))) i++;
            if (i >= level.Count) return i;
            Token t = level[i];
            int next = Next(level, i);
            if (t.Is("IF") || t.Is("WHILE")) {
                int body = i + 1;
                while (body < level.Count && !(level[body].Kind == TokenKind.Word && (IsStatementStart(level[body]) || level[body].Is("BEGIN")))) body++;
                var condition = Slice(level, i + 1, body - 1);
                RewriteLevel(condition, types, true);
                output.Add(W(t.Is("IF") ? "IF" : "WHILE"));
                output.AddRange(condition);
                output.Add(W(t.Is("IF") ? " THEN " : " DO "));
                int after = Statement(level, body, output, types);
                if (t.Is("IF")) {
                    int elseAt = after;
                    while (elseAt < level.Count && (level[elseAt].Kind == TokenKind.Space || level[elseAt].IsPunct(";"))) elseAt++;
                    if (elseAt < level.Count && level[elseAt].Is("ELSE")) {
                        output.Add(W(" ELSE "));
                        after = Statement(level, elseAt + 1, output, types);
                    }
                }
                output.Add(W(t.Is("IF") ? " END IF; " : " END WHILE; "));
                return after;
            }
            if (t.Is("BEGIN") && next >= 0 && IsTransactionWord(level[next])) {
                output.Add(W("START TRANSACTION; "));
                return SkipTransactionName(level, next);
            }
            if ((t.Is("COMMIT") || t.Is("ROLLBACK")) ) {
                output.Add(W(t.Text.ToUpperInvariant() + "; "));
                return next >= 0 && IsTransactionWord(level[next]) ? SkipTransactionName(level, next) : i + 1;
            }
            if (t.Is("BEGIN")) {
                int j = i + 1;
                if (next >= 0 && (level[next].Is("TRY") || level[next].Is("CATCH"))) j = next + 1;
                while (true) {
                    while (j < level.Count && (level[j].Kind == TokenKind.Space || level[j].IsPunct(";"))) j++;
                    if (j >= level.Count) return j;
                    if (level[j].Is("END")) {
                        int k = Next(level, j);
                        return k >= 0 && (level[k].Is("TRY") || level[k].Is("CATCH")) ? k + 1 : j + 1;
                    }
                    int before = j;
                    j = Statement(level, j, output, types);
                    if (j == before) j++;
                }
            }
            if (t.Is("RETURN")) {
                output.Add(W("LEAVE batch; "));
                int end = SimpleEnd(level, i);
                return end;
            }
            int stop = SimpleEnd(level, i);
            var statement = Slice(level, i, stop - 1);
            RewriteLevel(statement, types, true);
            output.AddRange(statement);
            output.Add(P(";"));
            output.Add(S(" "));
            return stop;
        }

        static int SkipTransactionName(List<Token> level, int transactionWord)
        {
            int name = Next(level, transactionWord);
            if (name >= 0 && (level[name].Kind == TokenKind.Word && !IsStatementStart(level[name]) && !level[name].Is("END") && !level[name].Is("BEGIN") && !level[name].Is("COMMIT")
                || level[name].Kind == TokenKind.Var)) return name + 1;
            return transactionWord + 1;
        }

        /// <summary>The index after the plain statement that starts at <paramref name="i"/>: the next ";", END, ELSE or statement.</summary>
        static int SimpleEnd(List<Token> level, int i)
        {
            string open = level[i].Kind == TokenKind.Word ? level[i].Text.ToUpperInvariant() : "?";
            bool setSeen = false, selectSeen = false;
            for (int j = i + 1; j < level.Count; j++) {
                Token t = level[j];
                if (t.IsPunct(";")) return j;
                if (t.Kind != TokenKind.Word) continue;
                string word = t.Text.ToUpperInvariant();
                bool starts;
                switch (word) {
                    case "END": case "ELSE": case "BEGIN": case "COMMIT": case "ROLLBACK": case "RETURN": case "WHILE":
                    case "DECLARE": case "EXEC": case "EXECUTE": case "IF": case "DROP": case "CREATE": case "TRUNCATE": case "PRINT": case "MERGE":
                        starts = !(word == "END" && CaseOpen(level, i, j)) && !(word == "ELSE" && CaseOpen(level, i, j)) && !(word == "IF" && j > i && level[Prev(level, j)].Is("TABLE"));
                        break;
                    case "INSERT": case "DELETE": case "UPDATE":
                        starts = !(open == "WITH" && !selectSeen);
                        break;
                    case "SET":
                        starts = !(open == "UPDATE" && !setSeen);
                        if (!starts) setSeen = true;
                        break;
                    case "SELECT": {
                        int prev = Prev(level, j);
                        bool joined = prev >= 0 && (level[prev].Is("UNION") || level[prev].Is("ALL") || level[prev].Is("EXCEPT") || level[prev].Is("INTERSECT"));
                        starts = !joined && !(open == "INSERT" && !selectSeen) && !(open == "WITH" && !selectSeen);
                        if (!starts) selectSeen = true;
                        break;
                    }
                    default:
                        continue;
                }
                if (starts) return TrimBack(level, j);
            }
            return level.Count;
        }

        /// <summary>True when a CASE opened between <paramref name="from"/> and <paramref name="at"/> is not closed yet.</summary>
        static bool CaseOpen(List<Token> level, int from, int at)
        {
            int depth = 0;
            for (int j = from; j < at; j++) {
                if (level[j].Is("CASE")) depth++;
                else if (level[j].Is("END") && depth > 0) depth--;
            }
            return depth > 0;
        }

        /// <summary>A name that MariaDB reserves (Condition, Range, ...) is quoted, unless a call follows it.</summary>
        static void QuoteNames(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                Token t = level[i];
                if (t.Kind != TokenKind.Word || !MariaDbReserved.Contains(t.Text)) continue;
                if (i + 1 < level.Count && level[i + 1].Kind == TokenKind.Group) continue;
                if (t.Is("OFFSET") && Next(level, i) >= 0 && level[Next(level, i)].Kind != TokenKind.Word) continue;
                t.Kind = TokenKind.Ident;
            }
        }

        /// <summary>dbo.x, [dbo].[x] and Db.dbo.x name x alone.</summary>
        static void RemoveSchemaNames(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                Token t = level[i];
                if ((t.Kind == TokenKind.Word || t.Kind == TokenKind.Ident) && string.Equals(t.Text, "dbo", StringComparison.OrdinalIgnoreCase)
                    && i + 1 < level.Count && level[i + 1].IsPunct(".")) {
                    level.RemoveRange(i, 2);
                    if (i >= 2 && level[i - 1].IsPunct(".") && IsName(level[i - 2])) { level.RemoveRange(i - 2, 2); i -= 2; }
                    i--;
                } else if (IsName(t) && i + 2 < level.Count && level[i + 1].IsPunct(".") && level[i + 2].IsPunct(".")) {
                    level.RemoveRange(i, 3);
                    i--;
                }
            }
        }

        /// <summary>#name becomes tmp_name: CREATE TABLE #x makes a temporary table, DROP TABLE #x drops it.</summary>
        static void RenameTempTables(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                Token t = level[i];
                if (t.Kind != TokenKind.Word || !t.Text.StartsWith("#", StringComparison.Ordinal)) continue;
                t.Text = "tmp_" + t.Text.TrimStart('#');
                int table = Prev(level, i);
                if (table < 0 || !level[table].Is("TABLE")) continue;
                int verb = Prev(level, table);
                if (verb < 0) continue;
                if (level[verb].Is("CREATE")) {
                    level.Insert(table, S(" "));
                    level.Insert(table, W("TEMPORARY"));
                } else if (level[verb].Is("DROP")) {
                    level.Insert(table + 1, W(" IF EXISTS"));
                    level.Insert(table, S(" "));
                    level.Insert(table, W("TEMPORARY"));
                }
            }
        }

        /// <summary>WITH (NOLOCK) and (NOLOCK) after a table name are dropped.</summary>
        static void RemoveTableHints(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                Token t = level[i];
                if (t.Kind != TokenKind.Group || t.Kids.Count == 0) continue;
                var words = t.Kids.Where(k => k.Kind != TokenKind.Space && !k.IsPunct(",")).ToList();
                if (words.Count == 0 || !words.All(k => k.Kind == TokenKind.Word && TableHints.Contains(k.Text))) continue;
                int prev = Prev(level, i);
                level.RemoveAt(i);
                if (prev >= 0 && level[prev].Is("WITH")) level.RemoveAt(prev);
                i = Math.Max(-1, prev - 1);
            }
        }

        /// <summary>
        /// a + 'b' + c joins strings in T-SQL: a chain of "+" where any operand is a string (a literal, a string parameter,
        /// a string function, a CASE giving a literal) becomes CONCAT(a, 'b', c).
        /// </summary>
        static void Concatenations(List<Token> level, IParameterTypes types)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].IsPunct("+")) continue;
                int leftStart = OperandStart(level, Prev(level, i));
                if (leftStart < 0) continue;
                var operands = new List<List<Token>> { Slice(level, leftStart, Prev(level, i)) };
                int plus = i, end = -1;
                while (plus >= 0 && plus < level.Count && level[plus].IsPunct("+")) {
                    int rightStart = Next(level, plus);
                    int rightEnd = rightStart < 0 ? -1 : OperandEnd(level, rightStart);
                    if (rightEnd < 0) { end = -1; break; }
                    operands.Add(Slice(level, rightStart, rightEnd));
                    end = rightEnd;
                    plus = Next(level, rightEnd);
                }
                if (end < 0) continue;
                if (!operands.Any(o => IsString(o, types))) { i = end; continue; }
                var call = new List<Token> { W("CONCAT"), Token.Group(JoinCommas(operands)) };
                level.RemoveRange(leftStart, end - leftStart + 1);
                level.InsertRange(leftStart, call);
                i = leftStart + 1;
            }
        }

        static List<Token> Slice(List<Token> level, int from, int to)
        {
            return level.GetRange(from, to - from + 1);
        }

        /// <summary>The first index of the operand that ends at <paramref name="end"/>.</summary>
        static int OperandStart(List<Token> level, int end)
        {
            if (end < 0) return -1;
            Token t = level[end];
            if (t.Is("END")) {
                int depth = 0;
                for (int j = end; j >= 0; j--) {
                    if (level[j].Is("END")) depth++;
                    else if (level[j].Is("CASE") && --depth == 0) return j;
                }
                return -1;
            }
            if (t.Kind == TokenKind.Group) {
                int name = Prev(level, end);
                if (name >= 0 && level[name].Kind == TokenKind.Word && !NotFunctions.Contains(level[name].Text) && name == end - 1) return name;
                return end;
            }
            if (t.Kind == TokenKind.Str || t.Kind == TokenKind.Num || t.Kind == TokenKind.Var) return end;
            if (IsName(t)) {
                int j = end;
                while (j >= 2 && level[j - 1].IsPunct(".") && IsName(level[j - 2])) j -= 2;
                if (t.Kind == TokenKind.Word && NotFunctions.Contains(t.Text)) return -1;
                return j;
            }
            return -1;
        }

        /// <summary>The last index of the operand that starts at <paramref name="start"/>.</summary>
        static int OperandEnd(List<Token> level, int start)
        {
            Token t = level[start];
            if (t.Is("CASE")) {
                int depth = 0;
                for (int j = start; j < level.Count; j++) {
                    if (level[j].Is("CASE")) depth++;
                    else if (level[j].Is("END") && --depth == 0) return j;
                }
                return -1;
            }
            if (t.Kind == TokenKind.Group || t.Kind == TokenKind.Str || t.Kind == TokenKind.Num || t.Kind == TokenKind.Var) return start;
            if (IsName(t)) {
                if (t.Kind == TokenKind.Word && NotFunctions.Contains(t.Text)) return -1;
                if (start + 1 < level.Count && level[start + 1].Kind == TokenKind.Group) return start + 1;
                int j = start;
                while (j + 2 < level.Count && level[j + 1].IsPunct(".") && IsName(level[j + 2])) j += 2;
                return j;
            }
            return -1;
        }

        static bool IsString(List<Token> operand, IParameterTypes types)
        {
            if (operand.Count == 0) return false;
            Token first = operand[0];
            switch (first.Kind) {
                case TokenKind.Str: return true;
                case TokenKind.Var:
                    if (types == null) return false;
                    if (first.Text.StartsWith(PositionalPrefix, StringComparison.Ordinal))
                        return types.IsStringPositional(int.Parse(first.Text.Substring(PositionalPrefix.Length), CultureInfo.InvariantCulture));
                    return types.IsStringNamed(first.Text);
                case TokenKind.Group:
                    return IsStringLevel(first.Kids, types);
            }
            if (first.Is("CASE")) {
                for (int j = 1; j < operand.Count; j++) {
                    if (!operand[j].Is("THEN") && !operand[j].Is("ELSE")) continue;
                    int k = Next(operand, j);
                    if (k >= 0) {
                        int e = OperandEnd(operand, k);
                        if (e >= 0 && IsString(Slice(operand, k, e), types)) return true;
                    }
                }
                return false;
            }
            if (first.Kind == TokenKind.Word && operand.Count == 2 && operand[1].Kind == TokenKind.Group) {
                string name = first.Text;
                if (StringFunctions.Contains(name)) return true;
                var args = operand[1].Kids;
                if (name.Equals("CONVERT", StringComparison.OrdinalIgnoreCase)) return args.Count > 0 && IsStringType(SplitCommas(args)[0]);
                if (name.Equals("CAST", StringComparison.OrdinalIgnoreCase)) {
                    int asAt = args.FindLastIndex(k => k.Is("AS"));
                    return asAt >= 0 && IsStringType(args.Skip(asAt + 1).Where(k => k.Kind != TokenKind.Space).ToList());
                }
                if (name.Equals("ISNULL", StringComparison.OrdinalIgnoreCase) || name.Equals("IFNULL", StringComparison.OrdinalIgnoreCase)
                    || name.Equals("COALESCE", StringComparison.OrdinalIgnoreCase) || name.Equals("NULLIF", StringComparison.OrdinalIgnoreCase))
                    return SplitCommas(args).Any(a => IsStringLevel(a, types));
            }
            return false;
        }

        static bool IsStringLevel(List<Token> level, IParameterTypes types)
        {
            for (int j = 0; j < level.Count; j++) {
                if (level[j].Kind == TokenKind.Space) continue;
                if (level[j].Is("SELECT")) return false;
                int e = OperandEnd(level, j);
                if (e < 0) continue;
                if (IsString(Slice(level, j, e), types)) return true;
                j = e;
            }
            return false;
        }

        static bool IsStringType(List<Token> type)
        {
            if (type.Count == 0 || type[0].Kind != TokenKind.Word) return false;
            string name = type[0].Text.ToLowerInvariant();
            return name == "varchar" || name == "nvarchar" || name == "char" || name == "nchar" || name == "text" || name == "ntext";
        }

        /// <summary>The MariaDB type for a CAST or CONVERT target.</summary>
        static List<Token> CastType(List<Token> type)
        {
            var words = type.Where(k => k.Kind != TokenKind.Space).ToList();
            if (words.Count == 0 || words[0].Kind != TokenKind.Word) return type;
            string name = words[0].Text.ToLowerInvariant();
            Token size = words.Count > 1 && words[1].Kind == TokenKind.Group ? words[1] : null;
            bool max = size != null && size.Kids.Any(k => k.Is("max"));
            switch (name) {
                case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext": case "sysname":
                    return size != null && !max ? new List<Token> { W("CHAR"), size } : new List<Token> { W("CHAR") };
                case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                    return new List<Token> { W("SIGNED") };
                case "datetime": case "smalldatetime": case "datetime2": case "datetimeoffset":
                    return new List<Token> { W("DATETIME") };
                case "money": case "smallmoney":
                    return new List<Token> { W("DECIMAL(19,4)") };
                case "float": case "real":
                    return new List<Token> { W("DOUBLE") };
                case "numeric":
                    return size != null ? new List<Token> { W("DECIMAL"), size } : new List<Token> { W("DECIMAL(18,0)") };
                case "decimal":
                    return size != null ? new List<Token> { W("DECIMAL"), size } : new List<Token> { W("DECIMAL(18,0)") };
                case "uniqueidentifier":
                    return new List<Token> { W("CHAR(36)") };
                case "varbinary": case "binary": case "image":
                    return new List<Token> { W("BINARY") };
            }
            return words;
        }

        static string DatePart(List<Token> part)
        {
            var words = part.Where(k => k.Kind != TokenKind.Space).ToList();
            string unit;
            if (words.Count == 1 && DateParts.TryGetValue(words[0].Kind == TokenKind.Str ? words[0].Text.Trim('\'') : words[0].Text, out unit)) return unit;
            return null;
        }

        /// <summary>
        /// T-SQL turns the '' of NULLIF(?, '') into 0 when the parameter is a number; MariaDB's strict mode refuses
        /// that conversion in an insert or update, so the 0 is written.
        /// </summary>
        static void NullIfNumber(List<Token> level, IParameterTypes types)
        {
            for (int i = 0; i + 1 < level.Count; i++) {
                if (!level[i].Is("NULLIF") || level[i + 1].Kind != TokenKind.Group) continue;
                var parts = SplitCommas(level[i + 1].Kids);
                if (parts.Count == 2 && parts[0].Count == 1 && parts[0][0].Kind == TokenKind.Var && !IsString(parts[0], types)
                    && parts[1].Count == 1 && parts[1][0].Kind == TokenKind.Str && parts[1][0].Text == "''")
                    parts[1][0].Text = "0";
            }
        }

        static void Functions(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                Token t = level[i];
                if (t.Kind == TokenKind.Var) {
                    if (t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { ReplaceWith(level, i, 1, "CAST(LAST_INSERT_ID() AS DECIMAL(38,0))"); }
                    else if (t.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) { ReplaceWith(level, i, 1, "ROW_COUNT()"); }
                    else if (t.Text.Equals("@@ERROR", StringComparison.OrdinalIgnoreCase)) { ReplaceWith(level, i, 1, "0"); }
                    continue;
                }
                if (t.Kind != TokenKind.Word || i + 1 >= level.Count || level[i + 1].Kind != TokenKind.Group) continue;
                var args = level[i + 1].Kids;
                switch (t.Text.ToUpperInvariant()) {
                    case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": t.Text = "NOW"; break;
                    case "GETUTCDATE": case "SYSUTCDATETIME": t.Text = "UTC_TIMESTAMP"; break;
                    case "ISNULL": t.Text = "IFNULL"; break;
                    case "LEN": t.Text = "CHAR_LENGTH"; level[i + 1].Kids = new List<Token> { W("RTRIM"), Token.Group(args) }; break;
                    case "DATALENGTH": t.Text = "LENGTH"; break;
                    case "CHARINDEX": t.Text = "LOCATE"; break;
                    case "NEWID": t.Text = "UUID"; break;
                    case "REPLICATE": t.Text = "REPEAT"; break;
                    case "SCOPE_IDENTITY": case "IDENT_CURRENT": ReplaceWith(level, i, 2, "CAST(LAST_INSERT_ID() AS DECIMAL(38,0))"); break;
                    case "STR": t.Text = "CAST"; args.Add(W(" AS CHAR")); break;
                    case "ISNUMERIC":
                        // ISNUMERIC(NULL) is 0 in T-SQL.
                        t.Text = "IFNULL";
                        level[i + 1].Kids = new List<Token> { Token.Group(args), W(" REGEXP '^ *[-+]?[0-9]+([.][0-9]*)? *$', 0") };
                        break;
                    case "CONVERT": {
                        var parts = SplitCommas(args);
                        if (parts.Count < 2) break;
                        if (parts.Count == 3 && IsStringType(parts[0])) {
                            string format = DateStyle(parts[2]);
                            if (format != null) { t.Text = "DATE_FORMAT"; level[i + 1].Kids = JoinCommas(new[] { parts[1], new List<Token> { new Token(TokenKind.Str, format) } }); break; }
                        }
                        t.Text = "CAST";
                        var kids = new List<Token>(parts[1]) { W(" AS ") };
                        kids.AddRange(CastType(parts[0]));
                        level[i + 1].Kids = kids;
                        break;
                    }
                    case "CAST": {
                        int asAt = args.FindLastIndex(k => k.Is("AS"));
                        if (asAt < 0) break;
                        var kids = args.GetRange(0, asAt + 1);
                        kids.Add(S(" "));
                        kids.AddRange(CastType(args.Skip(asAt + 1).ToList()));
                        level[i + 1].Kids = kids;
                        break;
                    }
                    case "DATEADD": {
                        var parts = SplitCommas(args);
                        string unit = parts.Count == 3 ? DatePart(parts[0]) : null;
                        if (unit == null) break;
                        t.Text = "TIMESTAMPADD";
                        parts[0] = new List<Token> { W(unit) };
                        level[i + 1].Kids = JoinCommas(parts);
                        break;
                    }
                    case "DATEDIFF": {
                        var parts = SplitCommas(args);
                        string unit = parts.Count == 3 ? DatePart(parts[0]) : null;
                        if (unit == null) break;
                        if (unit == "DAY") {
                            // T-SQL counts the day boundaries crossed, as MariaDB's DATEDIFF does.
                            level[i + 1].Kids = JoinCommas(new[] { parts[2], parts[1] });
                        } else {
                            t.Text = "TIMESTAMPDIFF";
                            parts[0] = new List<Token> { W(unit) };
                            level[i + 1].Kids = JoinCommas(parts);
                        }
                        break;
                    }
                    case "DATEPART": case "DATENAME": {
                        var parts = SplitCommas(args);
                        string unit = parts.Count == 2 ? DatePart(parts[0]) : null;
                        if (unit == null) break;
                        string part = parts[0].First(k => k.Kind != TokenKind.Space).Text.Trim('\'').ToLowerInvariant();
                        if (t.Text.Equals("DATENAME", StringComparison.OrdinalIgnoreCase) && (unit == "MONTH" || part == "dw" || part == "weekday")) {
                            t.Text = unit == "MONTH" ? "MONTHNAME" : "DAYNAME";
                            level[i + 1].Kids = parts[1];
                        } else if (part == "dw" || part == "weekday") {
                            t.Text = "DAYOFWEEK";
                            level[i + 1].Kids = parts[1];
                        } else if (part == "dy" || part == "dayofyear" || part == "y") {
                            t.Text = "DAYOFYEAR";
                            level[i + 1].Kids = parts[1];
                        } else {
                            t.Text = "EXTRACT";
                            var kids = new List<Token> { W(unit + " FROM ") };
                            kids.AddRange(parts[1]);
                            level[i + 1].Kids = kids;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>The DATE_FORMAT pattern for a CONVERT date style, or null for a style it does not know.</summary>
        static string DateStyle(List<Token> style)
        {
            var words = style.Where(k => k.Kind != TokenKind.Space).ToList();
            if (words.Count != 1 || words[0].Kind != TokenKind.Num) return null;
            switch (words[0].Text) {
                case "1": return "'%m/%d/%y'";
                case "101": return "'%m/%d/%Y'";
                case "102": return "'%Y.%m.%d'";
                case "103": return "'%d/%m/%Y'";
                case "108": case "8": return "'%H:%i:%s'";
                case "110": return "'%m-%d-%Y'";
                case "111": return "'%Y/%m/%d'";
                case "112": return "'%Y%m%d'";
                case "120": case "20": return "'%Y-%m-%d %H:%i:%s'";
                case "121": case "21": return "'%Y-%m-%d %H:%i:%s.%f'";
                case "126": case "127": return "'%Y-%m-%dT%H:%i:%s'";
            }
            return null;
        }

        static void ReplaceWith(List<Token> level, int at, int count, string text)
        {
            level.RemoveRange(at, count);
            level.Insert(at, W(text));
        }

        /// <summary>SELECT @x = expr assigns in T-SQL; MariaDB writes @x := expr.</summary>
        static void Variables(List<Token> level)
        {
            bool selectList = false;
            for (int i = 0; i < level.Count; i++) {
                Token t = level[i];
                if (t.Is("SELECT")) { selectList = true; continue; }
                if (t.Is("FROM") || t.Is("WHERE") || t.IsPunct(";")) { selectList = false; continue; }
                if (!selectList || t.Kind != TokenKind.Var || t.Text.StartsWith(PositionalPrefix, StringComparison.Ordinal)) continue;
                int prev = Prev(level, i);
                if (prev < 0 || !(level[prev].Is("SELECT") || level[prev].IsPunct(","))) continue;
                int eq = Next(level, i);
                if (eq >= 0 && level[eq].IsPunct("=")) level[eq].Text = ":=";
            }
        }

        /// <summary>SELECT TOP n ... becomes SELECT ... LIMIT n at the end of its statement (UPDATE and DELETE too).</summary>
        static void Top(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("TOP")) continue;
                int verb = Prev(level, i);
                if (verb >= 0 && (level[verb].Is("DISTINCT") || level[verb].Is("ALL"))) verb = Prev(level, verb);
                if (verb < 0 || !(level[verb].Is("SELECT") || level[verb].Is("UPDATE") || level[verb].Is("DELETE"))) continue;
                int count = Next(level, i);
                if (count < 0) continue;
                int last = count;
                bool percent = false;
                int next = Next(level, count);
                if (next >= 0 && level[next].Is("PERCENT")) { percent = true; last = next; next = Next(level, next); }
                if (next >= 0 && level[next].Is("WITH") && Next(level, next) >= 0 && level[Next(level, next)].Is("TIES")) last = Next(level, next);
                var limit = new List<Token> { S(" "), W("LIMIT"), S(" ") };
                limit.Add(level[count].Kind == TokenKind.Group ? (level[count].Kids.Count == 1 ? level[count].Kids[0] : level[count]) : level[count]);
                level.RemoveRange(i, last - i + 1);
                if (percent) continue;
                int end = StatementEnd(level, i);
                bool union = false;
                for (int j = i; j < end; j++) {
                    if (level[j].Is("UNION") || level[j].Is("EXCEPT") || level[j].Is("INTERSECT")) { end = TrimBack(level, j); union = true; break; }
                }
                int before = Prev(level, verb);
                if (before >= 0 && (level[before].Is("UNION") || level[before].Is("ALL") || level[before].Is("EXCEPT") || level[before].Is("INTERSECT"))) union = true;
                level.InsertRange(end, limit);
                if (union) {
                    // A branch of a UNION with its own limit stands in parentheses.
                    var branch = Token.Group(Slice(level, verb, end + limit.Count - 1));
                    level.RemoveRange(verb, end + limit.Count - verb);
                    level.Insert(verb, branch);
                    i = verb;
                }
            }
        }

        /// <summary>The index where the statement that holds <paramref name="from"/> ends (a ";" or the end of the level).</summary>
        static int StatementEnd(List<Token> level, int from)
        {
            for (int j = from; j < level.Count; j++) if (level[j].IsPunct(";")) return TrimBack(level, j);
            return TrimBack(level, level.Count);
        }

        static int TrimBack(List<Token> level, int end)
        {
            while (end > 0 && level[end - 1].Kind == TokenKind.Space) end--;
            return end;
        }

        /// <summary>
        /// UPDATE t SET a = x FROM t p JOIN u ON ... WHERE ... becomes UPDATE t p JOIN u ON ... SET p.a = x WHERE ...
        /// </summary>
        static void UpdateFrom(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("UPDATE")) continue;
                int target = Next(level, i);
                if (target < 0 || !IsName(level[target])) continue;
                int set = Next(level, target);
                if (set < 0 || !level[set].Is("SET")) continue;
                int end = StatementEnd(level, set);
                int from = -1, where = end;
                for (int j = set + 1; j < end; j++) {
                    if (level[j].Is("FROM") && from < 0) from = j;
                    else if (level[j].Is("WHERE") && from >= 0) { where = j; break; }
                }
                if (from < 0) continue;
                string name = level[target].Text;
                var tables = Slice(level, from + 1, where - 1);
                string reference = null;
                bool listed = false;
                for (int j = 0; j < tables.Count; j++) {
                    if (!IsName(tables[j]) || !string.Equals(tables[j].Text, name, StringComparison.OrdinalIgnoreCase)) continue;
                    if (j > 0 && tables[j - 1].IsPunct(".")) continue;
                    int prev = Prev(tables, j);
                    if (prev >= 0 && tables[prev].Is("AS")) { listed = true; reference = name; break; }
                    listed = true;
                    int alias = Next(tables, j);
                    if (alias >= 0 && tables[alias].Is("AS")) alias = Next(tables, alias);
                    reference = alias >= 0 && IsName(tables[alias]) && !IsJoinWord(tables[alias]) ? tables[alias].Text : name;
                    break;
                }
                var assignments = SplitCommas(Slice(level, set + 1, from - 1));
                foreach (var a in assignments) {
                    if (a.Count > 1 && IsName(a[0]) && !a[1].IsPunct(".")) {
                        a.Insert(0, P("."));
                        a.Insert(0, W(reference ?? name));
                    }
                }
                var rewritten = new List<Token> { W("UPDATE"), S(" ") };
                if (!listed) { rewritten.Add(level[target]); rewritten.Add(P(",")); rewritten.Add(S(" ")); }
                rewritten.AddRange(tables.SkipWhile(k => k.Kind == TokenKind.Space));
                rewritten.Add(S(" "));
                rewritten.Add(W("SET"));
                rewritten.Add(S(" "));
                rewritten.AddRange(JoinCommas(assignments));
                rewritten.Add(S(" "));
                level.RemoveRange(i, where - i);
                level.InsertRange(i, rewritten);
                i += rewritten.Count - 1;
            }
        }

        /// <summary>
        /// DELETE FROM t FROM t p JOIN ... (T-SQL's second FROM) becomes DELETE p FROM t p JOIN ...; DELETE t WHERE ...
        /// gets its FROM.
        /// </summary>
        static void DeleteFrom(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("DELETE")) continue;
                int first = Next(level, i);
                if (first < 0) continue;
                bool hasFrom = level[first].Is("FROM");
                int target = hasFrom ? Next(level, first) : first;
                if (target < 0 || !IsName(level[target])) continue;
                int end = StatementEnd(level, target);
                int from = -1, where = end;
                for (int j = target + 1; j < end; j++) {
                    if (level[j].Is("FROM") && from < 0) from = j;
                    else if (level[j].Is("WHERE") && from >= 0) { where = j; break; }
                }
                if (from < 0) {
                    if (!hasFrom) { level.Insert(target, S(" ")); level.Insert(target, W("FROM")); }
                    continue;
                }
                var tables = Slice(level, from + 1, where - 1);
                string name = level[target].Text;
                for (int j = 0; j < tables.Count; j++) {
                    if (!IsName(tables[j]) || !string.Equals(tables[j].Text, name, StringComparison.OrdinalIgnoreCase) || j > 0 && tables[j - 1].IsPunct(".")) continue;
                    int alias = Next(tables, j);
                    if (alias >= 0 && tables[alias].Is("AS")) alias = Next(tables, alias);
                    if (alias >= 0 && IsName(tables[alias]) && !IsJoinWord(tables[alias])) level[target] = new Token(level[target].Kind, tables[alias].Text);
                    break;
                }
                if (hasFrom) level.RemoveRange(first, target - first);
            }
        }

        /// <summary>Takes out an OUTPUT inserted.x, deleted.y clause and gives its columns (with the verb first).</summary>
        static List<Token> Output(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("OUTPUT")) continue;
                int first = Next(level, i);
                if (first < 0 || !(level[first].Is("inserted") || level[first].Is("deleted"))) continue;
                int end = i + 1;
                while (end < level.Count && !(level[end].Kind == TokenKind.Word && (level[end].Is("VALUES") || level[end].Is("SELECT") || level[end].Is("FROM")
                    || level[end].Is("WHERE") || level[end].Is("INTO"))) && !level[end].IsPunct(";")) end++;
                var columns = Slice(level, i + 1, end - 1).Where(t => !t.Is("inserted") && !t.Is("deleted") && !t.IsPunct(".")).ToList();
                level.RemoveRange(i, end - i);
                level.Insert(i, S(" "));
                int verb = level.FindIndex(t => t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE"));
                if (verb < 0) return null;
                columns.Insert(0, level[verb]);
                return columns;
            }
            return null;
        }

        /// <summary>
        /// INSERT and DELETE give the OUTPUT columns through RETURNING; an UPDATE is followed by a SELECT of the same rows.
        /// </summary>
        static void Returning(List<Token> level, List<Token> output)
        {
            if (output == null) return;
            var columns = output.Skip(1).ToList();
            int end = StatementEnd(level, 0);
            if (!output[0].Is("UPDATE")) {
                var returning = new List<Token> { S(" "), W("RETURNING"), S(" ") };
                returning.AddRange(columns);
                level.InsertRange(end, returning);
                return;
            }
            int update = level.FindIndex(t => t.Is("UPDATE"));
            int set = level.FindIndex(update, t => t.Is("SET"));
            int where = level.FindIndex(set, t => t.Is("WHERE"));
            var select = new List<Token> { P(";"), S(" "), W("SELECT"), S(" ") };
            select.AddRange(columns);
            select.Add(W(" FROM "));
            select.AddRange(Slice(level, update + 1, set - 1));
            if (where >= 0 && where < end) select.AddRange(Slice(level, where, end - 1));
            level.InsertRange(end, select);
        }

        static bool IsJoinWord(Token t)
        {
            return t.Is("INNER") || t.Is("LEFT") || t.Is("RIGHT") || t.Is("JOIN") || t.Is("CROSS") || t.Is("FULL") || t.Is("OUTER")
                || t.Is("ON") || t.Is("WHERE") || t.Is("WITH");
        }

        /// <summary>EXEC proc a, b becomes CALL proc(a, b); named arguments (@p = v) pass their values in order.</summary>
        static void Exec(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("EXEC") && !level[i].Is("EXECUTE")) continue;
                int name = Next(level, i);
                if (name < 0 || !IsName(level[name])) continue;
                int last = name;
                while (last + 2 < level.Count && level[last + 1].IsPunct(".") && IsName(level[last + 2])) last += 2;
                int end = StatementEnd(level, last + 1);
                var args = SplitCommas(Slice(level, last + 1, end - 1).ToList());
                if (args.Count == 1 && args[0].Count == 0) args.Clear();
                foreach (var a in args) {
                    if (a.Count > 2 && a[0].Kind == TokenKind.Var && Next(a, 0) >= 0 && a[Next(a, 0)].IsPunct("=")) a.RemoveRange(0, Next(a, 0) + 1);
                    a.RemoveAll(k => k.Is("OUTPUT") || k.Is("OUT"));
                }
                level.RemoveRange(last + 1, end - last - 1);
                level.Insert(last + 1, Token.Group(JoinCommas(args)));
                level[i].Text = "CALL";
            }
        }

        /// <summary>DECLARE @a int = 1, @b varchar(10) sets the user variables @a and @b (to null when no value is given).</summary>
        static void Declare(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("DECLARE")) continue;
                int end = StatementEnd(level, i + 1);
                int nextStatement = end;
                for (int j = i + 1; j < end; j++) {
                    if (j > i + 1 && level[j].Kind == TokenKind.Word && IsStatementStart(level[j])) { nextStatement = TrimBack(level, j); break; }
                }
                var sets = new List<List<Token>>();
                foreach (var part in SplitCommas(Slice(level, i + 1, nextStatement - 1).ToList())) {
                    if (part.Count == 0 || part[0].Kind != TokenKind.Var) continue;
                    int eq = part.FindIndex(k => k.IsPunct("="));
                    var set = new List<Token> { part[0], S(" "), P("="), S(" ") };
                    if (eq >= 0) set.AddRange(part.Skip(eq + 1)); else set.Add(W("NULL"));
                    sets.Add(set);
                }
                var replacement = new List<Token>();
                foreach (var set in sets) {
                    replacement.Add(W("SET"));
                    replacement.Add(S(" "));
                    replacement.AddRange(set);
                    replacement.Add(P(";"));
                    replacement.Add(S(" "));
                }
                if (nextStatement == end && end < level.Count && level[end].IsPunct(";")) nextStatement = end + 1;
                level.RemoveRange(i, nextStatement - i);
                level.InsertRange(i, replacement);
                i += replacement.Count - 1;
            }
        }

        /// <summary>
        /// DECLARE @t TABLE (...) becomes the temporary table tv_t, made afresh (an identity column counts up from 1), and
        /// every @t of the batch names it.
        /// </summary>
        static void TableVariables(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("DECLARE")) continue;
                int name = Next(level, i), kind = name < 0 ? -1 : Next(level, name), columns = kind < 0 ? -1 : Next(level, kind);
                if (columns < 0 || level[name].Kind != TokenKind.Var || !level[kind].Is("TABLE") || level[columns].Kind != TokenKind.Group) continue;
                string table = "tv_" + level[name].Text.TrimStart('@');
                var kids = level[columns].Kids;
                for (int k = 0; k < kids.Count; k++) {
                    if (!kids[k].Is("IDENTITY")) continue;
                    kids[k] = W("AUTO_INCREMENT PRIMARY KEY");
                    int seed = Next(kids, k);
                    if (seed >= 0 && kids[seed].Kind == TokenKind.Group) kids.RemoveRange(k + 1, seed - k);
                }
                RenameVariable(level, level[name].Text, table);
                var create = new List<Token> { W("DROP TEMPORARY TABLE IF EXISTS " + table), P(";"), S(" "),
                    W("CREATE"), S(" "), W("TEMPORARY"), S(" "), W("TABLE"), S(" "), W(table), S(" "), level[columns], P(";"), S(" ") };
                level.RemoveRange(i, columns - i + 1);
                level.InsertRange(i, create);
                i += create.Count - 1;
            }
        }

        static void RenameVariable(List<Token> level, string variable, string table)
        {
            foreach (Token t in level) {
                if (t.Kind == TokenKind.Var && string.Equals(t.Text, variable, StringComparison.OrdinalIgnoreCase)) { t.Kind = TokenKind.Word; t.Text = table; }
                else if (t.Kind == TokenKind.Group) RenameVariable(t.Kids, variable, table);
            }
        }

        static bool IsStatementStart(Token t)
        {
            return t.Is("SELECT") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE") || t.Is("SET") || t.Is("IF")
                || t.Is("EXEC") || t.Is("EXECUTE") || t.Is("DECLARE") || t.Is("CALL") || t.Is("RETURN") || t.Is("WHILE") || t.Is("PRINT")
                || t.Is("COMMIT") || t.Is("ROLLBACK") || t.Is("RAISERROR") || t.Is("TRUNCATE") || t.Is("DROP") || t.Is("CREATE");
        }

        /// <summary>SELECT ... INTO #t FROM ... becomes CREATE TEMPORARY TABLE tmp_t AS SELECT ... FROM ...</summary>
        static void SelectInto(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("INTO")) continue;
                int table = Next(level, i);
                if (table < 0 || level[table].Kind != TokenKind.Word || !level[table].Text.StartsWith("tmp_", StringComparison.Ordinal)) continue;
                int select = i;
                while (select >= 0 && !level[select].Is("SELECT")) select--;
                if (select < 0) continue;
                Token name = level[table];
                level.RemoveRange(i, table - i + 1);
                level.InsertRange(select, new List<Token> { W("CREATE TEMPORARY TABLE "), name, W(" AS ") });
            }
        }

        /// <summary>SET NOCOUNT ON and the like have no MariaDB form and are dropped.</summary>
        static void Settings(List<Token> level)
        {
            for (int i = 0; i < level.Count; i++) {
                if (!level[i].Is("SET")) continue;
                int option = Next(level, i);
                if (option < 0 || level[option].Kind != TokenKind.Word) continue;
                string name = level[option].Text.ToUpperInvariant();
                if (name != "NOCOUNT" && name != "ANSI_NULLS" && name != "ANSI_WARNINGS" && name != "XACT_ABORT" && name != "ARITHABORT"
                    && name != "QUOTED_IDENTIFIER" && name != "DATEFORMAT" && name != "CONCAT_NULL_YIELDS_NULL") continue;
                int value = Next(level, option);
                if (value < 0) continue;
                int end = value;
                int next = Next(level, value);
                if (next >= 0 && level[next].IsPunct(";")) end = next;
                level.RemoveRange(i, end - i + 1);
                i--;
            }
        }

        #endregion
    }
}
