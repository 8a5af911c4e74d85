/*
 * Evaluates arithmetic text to a double and condition text to a bool. Process runs a
 * recursive-descent Reader over the whole string and rejects leftover characters; ProcessIf splits
 * a condition at top-level ||, then &&, then the first comparison operator found, recursing into
 * each piece, and falls back to negation, a bool literal or a nonzero test. Names resolve only
 * through the ParserFunction registry, so any other identifier is an error, and parse problems
 * surface as ArtEngineException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public static class MathParser
    {
        /// <summary>
        /// Two-character operators come first so "a&gt;=b" is split at "&gt;=" and not at "&gt;";
        /// FindTopLevel also skips a lone &gt; or &lt; followed by '='.
        /// </summary>
        private static readonly string[] Comparisons = { "==", "!=", ">=", "<=", ">", "<" };

        public static double Process(string expr)
        {
            if (string.IsNullOrWhiteSpace(expr))
                throw new ArtEngineException("MathParser: empty expression");

            var reader = new Reader(expr);
            // Reads one full expression; the check that follows makes "2 3" fail with unexpected
            // '3' instead of returning 2.
            var result = reader.Expression();
            reader.SkipSpaces();
            if (!reader.AtEnd)
                throw reader.Error("unexpected '" + reader.Current + "'");
            return result;
        }

        public static bool ProcessIf(string expr)
        {
            if (string.IsNullOrWhiteSpace(expr))
                throw new ArtEngineException("MathParser: empty condition");

            // Redundant outer parentheses go first, so "((x>1))" is handled like "x>1".
            var text = StripParentheses(expr.Trim());

            // || is split before &&, giving it lower precedence: "a && b || c" becomes "a && b"
            // and " c".
            var parts = SplitTopLevel(text, "||");
            if (parts.Count > 1)
            {
                var any = false;
                // Every part is evaluated, with no short-circuit, so an invalid later part throws
                // even when an earlier part is true.
                foreach (var part in parts)
                    any |= ProcessIf(part);
                return any;
            }

            parts = SplitTopLevel(text, "&&");
            if (parts.Count > 1)
            {
                var all = true;
                foreach (var part in parts)
                    all &= ProcessIf(part);
                return all;
            }

            // The operator must sit at position 1 or later, so an operator at the very start is
            // not treated as a comparison.
            foreach (var op in Comparisons)
            {
                var at = FindTopLevel(text, op);
                if (at > 0)
                    return Compare(text.Substring(0, at).Trim(), op, text.Substring(at + op.Length).Trim());
            }

            // Negation is tried only when no top-level comparison was found, so "!(x==1)" reaches
            // here since its "==" is inside parentheses.
            if (text.StartsWith("!", StringComparison.Ordinal))
                return !ProcessIf(text.Substring(1));

            bool boolValue;
            // bool.TryParse accepts "true" or "False" in any letter case.
            if (bool.TryParse(text, out boolValue))
                return boolValue;

            // Any other text is arithmetic: "2-2" is false and "0.5" is true.
            return Process(text) != 0;
        }

        /// <summary>
        /// Numbers compare numerically when both sides evaluate; otherwise only == and != work, as
        /// case-insensitive text equality, so "Free == free" is true and "a &gt; b" throws.
        /// </summary>
        private static bool Compare(string left, string op, string right)
        {
            double l, r;
            if (TryNumber(left, out l) && TryNumber(right, out r))
            {
                switch (op)
                {
                    case "==": return l == r;
                    case "!=": return l != r;
                    case ">=": return l >= r;
                    case "<=": return l <= r;
                    case ">": return l > r;
                    default: return l < r;
                }
            }

            switch (op)
            {
                case "==": return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
                case "!=": return !string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
                default: throw new ArtEngineException("MathParser: can't compare '" + left + "' " + op + " '" + right + "'");
            }
        }

        /// <summary>
        /// Reports whether text evaluates as arithmetic; only ArtEngineException is caught, and
        /// empty text is never a number.
        /// </summary>
        private static bool TryNumber(string text, out double value)
        {
            value = 0;
            if (text.Length == 0)
                return false;
            try
            {
                value = Process(text);
                return true;
            }
            catch (ArtEngineException)
            {
                return false;
            }
        }

        /// <summary>
        /// Strips only when the first '(' closes at the last character: "(a)&amp;&amp;(b)" stays
        /// whole because its first ')' is at index 2.
        /// </summary>
        private static string StripParentheses(string text)
        {
            while (text.Length > 1 && text[0] == '(' && ClosingOf(text, 0) == text.Length - 1)
                text = text.Substring(1, text.Length - 2).Trim();
            return text;
        }

        /// <summary>
        /// Returns the index of the ')' matching the '(' at open, or -1 if it never closes.
        /// </summary>
        private static int ClosingOf(string text, int open)
        {
            var depth = 0;
            for (var i = open; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')' && --depth == 0) return i;
            }
            return -1;
        }

        /// <summary>
        /// Finds op outside any parentheses; characters inside "(...)" are skipped by depth
        /// counting, and -1 means not found.
        /// </summary>
        private static int FindTopLevel(string text, string op)
        {
            var depth = 0;
            for (var i = 0; i <= text.Length - op.Length; i++)
            {
                var c = text[i];
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && string.CompareOrdinal(text, i, op, 0, op.Length) == 0)
                {
                    if (op.Length == 1 && i + 1 < text.Length && text[i + 1] == '=')
                        continue;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Splits at separator outside parentheses without trimming; "a||(b||c)" gives "a" and
        /// "(b||c)", and a trailing separator adds an empty last part.
        /// </summary>
        private static List<string> SplitTopLevel(string text, string separator)
        {
            var parts = new List<string>();
            var depth = 0;
            var start = 0;
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (depth == 0 && string.CompareOrdinal(text, i, separator, 0, separator.Length) == 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    i += separator.Length - 1;
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        /// <summary>
        /// Recursive-descent evaluator over one string: Expression handles + and -, Term handles *,
        /// / and %, Power handles right-associative ^, Unary handles leading signs, and Primary
        /// handles numbers, parentheses and function calls.
        /// </summary>
        private class Reader
        {
            private readonly string _text;
            private int _pos;

            public Reader(string text)
            {
                _text = text;
            }

            public bool AtEnd => _pos >= _text.Length;

            /// <summary>
            /// Indexes the text directly, so callers check AtEnd first.
            /// </summary>
            public char Current => _text[_pos];

            public void SkipSpaces()
            {
                while (!AtEnd && char.IsWhiteSpace(Current)) _pos++;
            }

            /// <summary>
            /// Skips whitespace, then consumes c only when it is next.
            /// </summary>
            private bool Take(char c)
            {
                SkipSpaces();
                if (AtEnd || Current != c) return false;
                _pos++;
                return true;
            }

            public ArtEngineException Error(string what)
            {
                return new ArtEngineException("MathParser: " + what + " at " + _pos + " in \"" + _text + "\"");
            }

            public double Expression()
            {
                var value = Term();
                while (true)
                {
                    // Left-associative: "8-3-2" is (8-3)-2 = 3.
                    if (Take('+')) value += Term();
                    else if (Take('-')) value -= Term();
                    else return value;
                }
            }

            private double Term()
            {
                var value = Power();
                while (true)
                {
                    // Double arithmetic, so "1/0" gives infinity instead of throwing.
                    if (Take('*')) value *= Power();
                    else if (Take('/')) value /= Power();
                    else if (Take('%')) value %= Power();
                    else return value;
                }
            }

            private double Power()
            {
                var value = Unary();
                // Recursing on the right makes 2^3^2 equal 2^9 = 512.
                return Take('^') ? Math.Pow(value, Power()) : value;
            }

            private double Unary()
            {
                // Sign binds tighter than ^, so "-2^2" evaluates (-2)^2 = 4.
                if (Take('-')) return -Unary();
                if (Take('+')) return Unary();
                return Primary();
            }

            private double Primary()
            {
                SkipSpaces();
                if (AtEnd) throw Error("missing value");

                if (Take('('))
                {
                    var inner = Expression();
                    if (!Take(')')) throw Error("missing ')'");
                    return inner;
                }

                var start = _pos;
                // Consumes every digit and dot, plus an optional exponent with a sign, then parses
                // with the invariant culture, so "1.5e3" is 1500 while "1.2.3" or "1e" throws bad
                // number.
                if (char.IsDigit(Current) || Current == '.')
                {
                    while (!AtEnd && (char.IsDigit(Current) || Current == '.')) _pos++;
                    if (!AtEnd && (Current == 'e' || Current == 'E'))
                    {
                        _pos++;
                        if (!AtEnd && (Current == '+' || Current == '-')) _pos++;
                        while (!AtEnd && char.IsDigit(Current)) _pos++;
                    }
                    double number;
                    if (!double.TryParse(_text.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        throw Error("bad number '" + _text.Substring(start, _pos - start) + "'");
                    return number;
                }

                // An identifier must name a registered function, matched ignoring case; there are
                // no variables, so "pi" works but "x" throws.
                if (char.IsLetter(Current) || Current == '_')
                {
                    while (!AtEnd && (char.IsLetterOrDigit(Current) || Current == '_')) _pos++;
                    var name = _text.Substring(start, _pos - start);
                    ParserFunction function;
                    if (!ParserFunction.TryGetFunction(name, out function))
                        throw Error("unknown name '" + name + "'");
                    return function.Evaluate(Arguments());
                }

                throw Error("unexpected '" + Current + "'");
            }

            /// <summary>
            /// A name with no '(' gets zero arguments, "f()" also gets zero, and "pow(2, 3)" gets
            /// [2, 3].
            /// </summary>
            private double[] Arguments()
            {
                var args = new List<double>();
                if (!Take('('))
                    return args.ToArray();
                if (Take(')'))
                    return args.ToArray();
                do
                {
                    args.Add(Expression());
                } while (Take(','));
                if (!Take(')')) throw Error("missing ')'");
                return args.ToArray();
            }
        }
    }
}
