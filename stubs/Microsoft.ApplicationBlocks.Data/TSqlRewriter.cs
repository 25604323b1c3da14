// Stand-in for Microsoft's SqlHelper (Data Access Application Block), running on MariaDB through MySqlConnector.
// This file rewrites the T-SQL that the code base really sends (and the SQL fragments that pages hand to
// pro_GetPageList) into MariaDB SQL. It is a token-level rewriter for those constructs only, not a T-SQL parser:
//   select top(n) / top n ...     -> ... limit n, at the end of that select (its statement or its parentheses)
//   getdate()                     -> now()
//   convert(nvarchar(n), x, 121)  -> left(date_format(x, '%Y-%m-%d %H:%i:%s.%f'), n)   (styles 120, 121, 23, 111)
//   convert(nvarchar(n), x)       -> cast(x as char(n))
//   convert(decimal(p,s), x)      -> cast(x as decimal(p,s))   (numeric too)
//   @@identity                    -> last_insert_id()
//   [name]                        -> `name`
//   insert ... values(...) select -> insert ... values(...); select   (also update/insert/delete: T-SQL needs no ';')
//   isnull(a, b)                  -> ifnull(a, b)
//   a + 'text' + b                -> concat(a, 'text', b)   (a '+' next to a text literal joins text)
//   'True' / 'False'              -> 1 / 0   (text written into bit columns, Access style; true/false stay)
//   if [not] exists (...) begin ... end else ...  -> IF [NOT] EXISTS (...) THEN ...; ELSE ...; END IF
//                                    (a compound statement; a branch is a begin...end block or one statement)
//   update t set ... from a, b where ...          -> update a, b set ... where ...
//   keys                          -> `keys`   (a column name that MariaDB reserves)
// String literals are kept as they are, except that a backslash (plain text in T-SQL, an escape in MariaDB)
// is doubled so that the literal still means the same. Comments are kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.ApplicationBlocks.Data
{
    internal static class TSqlRewriter
    {
        private enum Kind
        {
            Space,
            Comment,
            Word,
            Number,
            Text,
            Bracketed,
            Quoted,
            Variable,
            Symbol
        }

        private struct Token
        {
            public readonly Kind Kind;
            public readonly string Value;

            public Token(Kind kind, string value)
            {
                Kind = kind;
                Value = value;
            }

            public bool Is(string word)
            {
                return (Kind == Kind.Word || Kind == Kind.Symbol) && string.Equals(Value, word, StringComparison.OrdinalIgnoreCase);
            }
        }

        // SQL Server date styles used with convert(char type, date, style), as MariaDB date_format patterns,
        // and the longest text that the style gives.
        private static readonly Dictionary<int, KeyValuePair<string, int>> DateStyles = new Dictionary<int, KeyValuePair<string, int>>
        {
            { 120, new KeyValuePair<string, int>("%Y-%m-%d %H:%i:%s", 19) },
            { 20, new KeyValuePair<string, int>("%Y-%m-%d %H:%i:%s", 19) },
            { 121, new KeyValuePair<string, int>("%Y-%m-%d %H:%i:%s.%f", 23) },
            { 21, new KeyValuePair<string, int>("%Y-%m-%d %H:%i:%s.%f", 23) },
            { 23, new KeyValuePair<string, int>("%Y-%m-%d", 10) },
            { 111, new KeyValuePair<string, int>("%Y/%m/%d", 10) }
        };

        /// <summary>Rewrites a T-SQL command text (or a fragment of one) into MariaDB SQL.</summary>
        public static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            List<Token> tokens = Concatenations(UpdateFrom(Tokenize(sql)));
            return Emit(tokens, 0, tokens.Count);
        }

        /// <summary>The @names (not @@names) that a T-SQL text refers to, outside literals and comments.</summary>
        public static IEnumerable<string> VariableNames(string sql)
        {
            foreach (Token token in Tokenize(sql ?? ""))
            {
                if (token.Kind == Kind.Variable && !token.Value.StartsWith("@@", StringComparison.Ordinal))
                {
                    yield return token.Value;
                }
            }
        }

        private static List<Token> Tokenize(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            int n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                char next = i + 1 < n ? sql[i + 1] : '\0';
                int j = i + 1;
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (j < n && char.IsWhiteSpace(sql[j]))
                    {
                        j++;
                    }
                    kind = Kind.Space;
                }
                else if (c == '-' && next == '-')
                {
                    while (j < n && sql[j] != '\n')
                    {
                        j++;
                    }
                    kind = Kind.Comment;
                }
                else if (c == '/' && next == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    j = end < 0 ? n : end + 2;
                    kind = Kind.Comment;
                }
                else if (c == '\'')
                {
                    // T-SQL literal: '' is a quote, a backslash is plain text.
                    while (j < n && !(sql[j] == '\'' && (j + 1 >= n || sql[j + 1] != '\'')))
                    {
                        j += sql[j] == '\'' ? 2 : 1;
                    }
                    j = Math.Min(j + 1, n);
                    kind = Kind.Text;
                }
                else if (c == '[')
                {
                    int end = sql.IndexOf(']', i + 1);
                    j = end < 0 ? n : end + 1;
                    kind = Kind.Bracketed;
                }
                else if (c == '"' || c == '`')
                {
                    int end = sql.IndexOf(c, i + 1);
                    j = end < 0 ? n : end + 1;
                    kind = Kind.Quoted;
                }
                else if (c == '@')
                {
                    if (next == '@')
                    {
                        j++;
                    }
                    while (j < n && IsWordChar(sql[j]))
                    {
                        j++;
                    }
                    kind = Kind.Variable;
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
                {
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '.'))
                    {
                        j++;
                    }
                    kind = Kind.Number;
                }
                else if (IsWordChar(c))
                {
                    while (j < n && IsWordChar(sql[j]))
                    {
                        j++;
                    }
                    kind = Kind.Word;
                }
                else
                {
                    kind = Kind.Symbol;
                }
                tokens.Add(new Token(kind, sql.Substring(i, j - i)));
                i = j;
            }
            return tokens;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';
        }

        // Writes tokens [from, to) as MariaDB SQL. limits holds, for each open parenthesis (and the outside),
        // the row count of a "select top" met at that level, written as "limit n" where that level ends.
        private static string Emit(List<Token> tokens, int from, int to)
        {
            var sb = new StringBuilder();
            var limits = new List<string> { null };
            bool afterValues = false;
            for (int i = from; i < to; i++)
            {
                Token token = tokens[i];
                switch (token.Kind)
                {
                    case Kind.Text:
                        if (token.Value.Equals("'true'", StringComparison.OrdinalIgnoreCase) || token.Value.Equals("'false'", StringComparison.OrdinalIgnoreCase))
                        {
                            sb.Append(token.Value.Length == 6 ? "1" : "0");
                            continue;
                        }
                        sb.Append(token.Value.Replace("\\", "\\\\"));
                        continue;
                    case Kind.Bracketed:
                        sb.Append('`').Append(token.Value.Substring(1, Math.Max(0, token.Value.Length - 2)).Replace("`", "``")).Append('`');
                        continue;
                    case Kind.Variable:
                        if (string.Equals(token.Value, "@@identity", StringComparison.OrdinalIgnoreCase))
                        {
                            sb.Append("last_insert_id()");
                            continue;
                        }
                        break;
                    case Kind.Symbol:
                        if (token.Value == "(")
                        {
                            limits.Add(null);
                        }
                        else if (token.Value == ")" && limits.Count > 1)
                        {
                            AppendLimit(sb, limits[limits.Count - 1]);
                            limits.RemoveAt(limits.Count - 1);
                        }
                        else if (token.Value == ";" && limits.Count == 1)
                        {
                            AppendLimit(sb, limits[0]);
                            limits[0] = null;
                            afterValues = false;
                        }
                        break;
                    case Kind.Word:
                        if (token.Is("values") && limits.Count == 1)
                        {
                            afterValues = true;
                        }
                        else if ((token.Is("select") || token.Is("update") || token.Is("insert") || token.Is("delete")) && limits.Count == 1 && afterValues)
                        {
                            // "insert ... values(...) select @@identity" (or update/insert/delete): a second statement without a ';'.
                            AppendLimit(sb, limits[0]);
                            limits[0] = null;
                            afterValues = false;
                            sb.Append("; ");
                        }
                        else if (token.Is("keys"))
                        {
                            sb.Append("`keys`"); // a column name in T-SQL, a reserved word in MariaDB
                            continue;
                        }
                        else if (token.Is("isnull") && NextSignificant(tokens, i, to) is int isnullOpen && tokens[isnullOpen].Is("("))
                        {
                            sb.Append("ifnull");
                            continue;
                        }
                        else if (token.Is("if") && limits.Count == 1 && NextSignificant(tokens, i, to) is int condition
                            && (tokens[condition].Is("exists") || tokens[condition].Is("not")))
                        {
                            i = If(tokens, i, to, sb);
                            continue;
                        }
                        else if (token.Is("getdate") && NextSignificant(tokens, i, to) is int open && tokens[open].Is("("))
                        {
                            sb.Append("now");
                            continue;
                        }
                        else if (token.Is("convert") && NextSignificant(tokens, i, to) is int paren && tokens[paren].Is("("))
                        {
                            int close = MatchingParen(tokens, paren, to);
                            sb.Append(Convert(tokens, paren + 1, close));
                            i = close;
                            continue;
                        }
                        else if (token.Is("top") && IsAfterSelect(tokens, from, i))
                        {
                            int start = NextSignificant(tokens, i, to) ?? to;
                            if (start < to && tokens[start].Is("("))
                            {
                                int close = MatchingParen(tokens, start, to);
                                limits[limits.Count - 1] = Emit(tokens, start + 1, close).Trim();
                                i = close;
                            }
                            else if (start < to && (tokens[start].Kind == Kind.Number || tokens[start].Kind == Kind.Variable))
                            {
                                limits[limits.Count - 1] = tokens[start].Value;
                                i = start;
                            }
                            else
                            {
                                throw new NotSupportedException("T-SQL 'top' without a row count");
                            }
                            continue;
                        }
                        break;
                }
                sb.Append(token.Value);
            }
            for (int level = limits.Count - 1; level >= 0; level--)
            {
                AppendLimit(sb, limits[level]);
            }
            return sb.ToString();
        }

        // "if [not] exists (...) branch [else branch]" at tokens[i] -> "IF [NOT] EXISTS (...) THEN ...; [ELSE ...;] END IF".
        // Returns the index of the last token used.
        private static int If(List<Token> tokens, int i, int to, StringBuilder sb)
        {
            int exists = NextSignificant(tokens, i, to) ?? to;
            if (tokens[exists].Is("not"))
            {
                exists = NextSignificant(tokens, exists, to) ?? to;
            }
            int open = exists < to ? NextSignificant(tokens, exists, to) ?? to : to;
            if (open >= to || !tokens[exists].Is("exists") || !tokens[open].Is("("))
            {
                throw new NotSupportedException("T-SQL 'if' other than 'if [not] exists (...)' is not rewritten");
            }
            int close = MatchingParen(tokens, open, to);
            sb.Append("IF ").Append(Emit(tokens, i + 1, close + 1).Trim()).Append(" THEN ");
            int end = Branch(tokens, close, to, sb);
            int? next = NextSignificant(tokens, end, to);
            if (next != null && tokens[next.Value].Is("else"))
            {
                sb.Append(" ELSE ");
                end = Branch(tokens, next.Value, to, sb);
                next = NextSignificant(tokens, end, to);
            }
            sb.Append(" END IF");
            if (next != null && !tokens[next.Value].Is(";"))
            {
                sb.Append(";");
            }
            return end;
        }

        // The branch after tokens[after]: a begin ... end block, or one statement up to ';', 'else' or the end.
        // Writes it with a closing ';' and returns the index of its last token.
        private static int Branch(List<Token> tokens, int after, int to, StringBuilder sb)
        {
            int start = NextSignificant(tokens, after, to) ?? to;
            int from = start;
            int stop = to;
            int last;
            int depth = 0;
            if (start < to && tokens[start].Is("begin"))
            {
                for (int j = start; j < to; j++)
                {
                    if (tokens[j].Is("begin") || tokens[j].Is("case"))
                    {
                        depth++;
                    }
                    else if (tokens[j].Is("end") && --depth == 0)
                    {
                        stop = j;
                        break;
                    }
                }
                if (depth != 0)
                {
                    throw new NotSupportedException("T-SQL 'begin' without 'end'");
                }
                from = start + 1;
                last = stop;
            }
            else
            {
                for (int j = start; j < to; j++)
                {
                    if (tokens[j].Is("(") || tokens[j].Is("case"))
                    {
                        depth++;
                    }
                    else if (tokens[j].Is(")") || tokens[j].Is("end"))
                    {
                        depth--;
                    }
                    else if (depth == 0 && (tokens[j].Is(";") || tokens[j].Is("else")))
                    {
                        stop = j;
                        break;
                    }
                }
                last = stop < to && tokens[stop].Is(";") ? stop : stop - 1;
            }
            sb.Append(Emit(tokens, from, stop).Trim().TrimEnd(';')).Append(';');
            return last;
        }

        // T-SQL "update t set ... from a, b where ..." -> "update a, b set ... where ..." (t is one of a, b).
        private static List<Token> UpdateFrom(List<Token> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                if (!tokens[i].Is("update"))
                {
                    continue;
                }
                int set = -1, from = -1, where = tokens.Count, depth = 0;
                for (int j = i + 1; j < tokens.Count; j++)
                {
                    if (tokens[j].Is("("))
                    {
                        depth++;
                    }
                    else if (tokens[j].Is(")"))
                    {
                        depth--;
                    }
                    else if (depth == 0 && set < 0 && tokens[j].Is("set"))
                    {
                        set = j;
                    }
                    else if (depth == 0 && set >= 0 && from < 0 && tokens[j].Is("from"))
                    {
                        from = j;
                    }
                    else if (depth == 0 && (tokens[j].Is("where") || tokens[j].Is(";") || tokens[j].Is("update") || tokens[j].Is("end") || tokens[j].Is("else")))
                    {
                        where = j;
                        break;
                    }
                }
                if (set < 0 || from < 0)
                {
                    continue;
                }
                var result = new List<Token>(tokens.GetRange(0, i + 1));
                result.Add(new Token(Kind.Space, " "));
                result.AddRange(tokens.GetRange(from + 1, where - from - 1));
                result.Add(new Token(Kind.Space, " "));
                result.AddRange(tokens.GetRange(set, from - set));
                result.AddRange(tokens.GetRange(where, tokens.Count - where));
                tokens = result;
            }
            return tokens;
        }

        // Words after which "(" opens a parenthesis, not a function's arguments.
        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "where", "and", "or", "not", "on", "in", "values", "as", "exists", "when", "then", "else", "set",
            "by", "from", "join", "like", "is", "case", "into", "having", "distinct", "all", "any", "some", "return", "if"
        };

        // T-SQL joins text with '+': a chain "a + 'x' + b" with a text literal next to a '+' becomes concat(a, 'x', b).
        private static List<Token> Concatenations(List<Token> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                int? left = tokens[i].Is("+") ? PreviousSignificant(tokens, i) : null;
                int? right = tokens[i].Is("+") ? NextSignificant(tokens, i, tokens.Count) : null;
                if (left == null || right == null || (tokens[left.Value].Kind != Kind.Text && tokens[right.Value].Kind != Kind.Text))
                {
                    continue;
                }
                int start = OperandStart(tokens, left.Value);
                var parts = new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(start, left.Value + 1) };
                int end = left.Value;
                for (int? operand = right; operand != null; )
                {
                    end = OperandEnd(tokens, operand.Value);
                    parts.Add(new KeyValuePair<int, int>(operand.Value, end + 1));
                    int? next = NextSignificant(tokens, end, tokens.Count);
                    operand = next != null && tokens[next.Value].Is("+") ? NextSignificant(tokens, next.Value, tokens.Count) : null;
                }
                var result = new List<Token>(tokens.GetRange(0, start));
                result.Add(new Token(Kind.Word, "concat"));
                result.Add(new Token(Kind.Symbol, "("));
                for (int k = 0; k < parts.Count; k++)
                {
                    if (k > 0)
                    {
                        result.Add(new Token(Kind.Symbol, ","));
                    }
                    result.AddRange(tokens.GetRange(parts[k].Key, parts[k].Value - parts[k].Key));
                }
                result.Add(new Token(Kind.Symbol, ")"));
                result.AddRange(tokens.GetRange(end + 1, tokens.Count - end - 1));
                tokens = result;
                i = start + 1; // the operands are looked at again, for a '+' inside their parentheses
            }
            return tokens;
        }

        // First token of the operand that ends at tokens[j]: a name (a.b), a literal, a (...) or a function call.
        private static int OperandStart(List<Token> tokens, int j)
        {
            if (tokens[j].Is(")"))
            {
                int depth = 0;
                for (int k = j; k >= 0; k--)
                {
                    if (tokens[k].Is(")"))
                    {
                        depth++;
                    }
                    else if (tokens[k].Is("(") && --depth == 0)
                    {
                        int? before = PreviousSignificant(tokens, k);
                        return before != null && tokens[before.Value].Kind == Kind.Word && !Keywords.Contains(tokens[before.Value].Value)
                            ? OperandStart(tokens, before.Value) : k;
                    }
                }
                throw new NotSupportedException("Unbalanced parentheses in T-SQL text");
            }
            while (j >= 2 && tokens[j - 1].Is(".") && (tokens[j - 2].Kind == Kind.Word || tokens[j - 2].Kind == Kind.Bracketed))
            {
                j -= 2;
            }
            return j > 0 && tokens[j].Kind == Kind.Text && tokens[j - 1].Is("N") ? j - 1 : j;
        }

        // Last token of the operand that starts at tokens[j].
        private static int OperandEnd(List<Token> tokens, int j)
        {
            if (tokens[j].Is("("))
            {
                return MatchingParen(tokens, j, tokens.Count);
            }
            if (tokens[j].Is("-") && NextSignificant(tokens, j, tokens.Count) is int negated)
            {
                return OperandEnd(tokens, negated);
            }
            if (tokens[j].Is("N") && j + 1 < tokens.Count && tokens[j + 1].Kind == Kind.Text)
            {
                return j + 1;
            }
            while (j + 2 < tokens.Count && tokens[j + 1].Is(".") && (tokens[j + 2].Kind == Kind.Word || tokens[j + 2].Kind == Kind.Bracketed))
            {
                j += 2;
            }
            if (tokens[j].Kind == Kind.Word && !Keywords.Contains(tokens[j].Value) && NextSignificant(tokens, j, tokens.Count) is int open && tokens[open].Is("("))
            {
                return MatchingParen(tokens, open, tokens.Count);
            }
            return j;
        }

        private static int? PreviousSignificant(List<Token> tokens, int i)
        {
            for (int j = i - 1; j >= 0; j--)
            {
                if (tokens[j].Kind != Kind.Space && tokens[j].Kind != Kind.Comment)
                {
                    return j;
                }
            }
            return null;
        }

        private static void AppendLimit(StringBuilder sb, string limit)
        {
            if (limit != null)
            {
                sb.Append(" limit ").Append(limit);
            }
        }

        private static int? NextSignificant(List<Token> tokens, int i, int to)
        {
            for (int j = i + 1; j < to; j++)
            {
                if (tokens[j].Kind != Kind.Space && tokens[j].Kind != Kind.Comment)
                {
                    return j;
                }
            }
            return null;
        }

        private static bool IsAfterSelect(List<Token> tokens, int from, int i)
        {
            for (int j = i - 1; j >= from; j--)
            {
                Token token = tokens[j];
                if (token.Kind == Kind.Space || token.Kind == Kind.Comment || token.Is("distinct") || token.Is("all"))
                {
                    continue;
                }
                return token.Is("select");
            }
            return false;
        }

        private static int MatchingParen(List<Token> tokens, int open, int to)
        {
            int depth = 0;
            for (int j = open; j < to; j++)
            {
                if (tokens[j].Is("("))
                {
                    depth++;
                }
                else if (tokens[j].Is(")") && --depth == 0)
                {
                    return j;
                }
            }
            throw new NotSupportedException("Unbalanced parentheses in T-SQL text");
        }

        // convert(type, expression[, style]) from the tokens between its parentheses.
        private static string Convert(List<Token> tokens, int from, int to)
        {
            var args = new List<KeyValuePair<int, int>>();
            int depth = 0;
            int start = from;
            for (int j = from; j < to; j++)
            {
                if (tokens[j].Is("("))
                {
                    depth++;
                }
                else if (tokens[j].Is(")"))
                {
                    depth--;
                }
                else if (tokens[j].Is(",") && depth == 0)
                {
                    args.Add(new KeyValuePair<int, int>(start, j));
                    start = j + 1;
                }
            }
            args.Add(new KeyValuePair<int, int>(start, to));
            if (args.Count < 2)
            {
                throw new NotSupportedException("T-SQL convert() needs a type and a value");
            }

            string typeName = null;
            var sizes = new List<string>();
            for (int j = args[0].Key; j < args[0].Value; j++)
            {
                if (tokens[j].Kind == Kind.Word && typeName == null)
                {
                    typeName = tokens[j].Value.ToLowerInvariant();
                }
                else if (tokens[j].Kind == Kind.Number)
                {
                    sizes.Add(tokens[j].Value);
                }
            }
            string value = Emit(tokens, args[1].Key, args[1].Value).Trim();
            string style = args.Count > 2 ? Emit(tokens, args[2].Key, args[2].Value).Trim() : null;

            switch (typeName)
            {
                case "char":
                case "nchar":
                case "varchar":
                case "nvarchar":
                    if (style != null)
                    {
                        int code;
                        KeyValuePair<string, int> format;
                        if (!int.TryParse(style, NumberStyles.Integer, CultureInfo.InvariantCulture, out code) || !DateStyles.TryGetValue(code, out format))
                        {
                            throw new NotSupportedException("T-SQL convert() style " + style + " is not rewritten");
                        }
                        int length = sizes.Count > 0 ? int.Parse(sizes[0], CultureInfo.InvariantCulture) : 30;
                        return "left(date_format(" + value + ", '" + format.Key + "'), " + Math.Min(length, format.Value) + ")";
                    }
                    return "cast(" + value + " as char" + (sizes.Count > 0 ? "(" + sizes[0] + ")" : "") + ")";
                case "decimal":
                case "numeric":
                    return "cast(" + value + " as decimal(" + (sizes.Count > 0 ? string.Join(",", sizes) : "18,0") + "))";
                default:
                    throw new NotSupportedException("T-SQL convert() to " + typeName + " is not rewritten");
            }
        }
    }
}
