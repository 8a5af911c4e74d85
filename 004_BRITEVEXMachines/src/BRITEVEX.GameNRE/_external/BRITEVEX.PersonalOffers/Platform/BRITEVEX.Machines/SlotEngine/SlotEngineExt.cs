/*
 * Extension and helper methods that turn loosely typed values (JSON tokens, strings, boxed
 * objects) into ints, doubles, bools, arrays and dictionaries, and that expand a small template
 * language inside text. Template expansion runs through ModifyName in a fixed order.
 * DeepModifyName first replaces each outermost {name} with a value from an IDataMessage.
 * GetTernaryVal then resolves $T[cond?a:b] blocks, and GetCalcText evaluates $M[expr] blocks
 * through MathParser. GetCondition runs that expansion and then tests $C[...] blocks, and
 * StrToFormat separately reformats numbers and $Fx[number] blocks with StaticFormatterShort.
 */
namespace BRITEVEX.Machines.SlotEngine
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using ArtEngine;
    using ArtEngine.Contract;
    using ArtEngine.Implementation;
    using SM.TextValueFormatter;
    using SM.TextValueFormatter.Implementation;
    using JsonParser.Contract;
    using JsonParser.Implementation;

    public static class SlotEngineExt
    {
        /// <summary>
        /// Only StrToFormat writes to this logger, tracing each formatted result.
        /// </summary>
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("Ext");

        /// <summary>
        /// Goes through Convert.ToString, so a null receiver gives an empty string instead of
        /// throwing.
        /// </summary>
        public static string Str(this object str)
        {
            return Convert.ToString(str);
        }

        public static string Str(this IJsonToken input)
        {
            return input != null ? input.ToString() : string.Empty;
        }

        public static int Int(this IJsonToken str)
        {
            return str.ToObject<int>();
        }

        public static double Double(this IJsonToken str)
        {
            // Round-trips through the token's text so that "1.5" parses as 1.5 whatever the
            // machine culture is.
            return Convert.ToDouble(str.ToString(), CultureInfo.InvariantCulture);
        }

        public static double Double(this string str)
        {
            return Convert.ToDouble(str, CultureInfo.InvariantCulture);
        }

        public static int Int(this string str)
        {
            // Unlike the Double overloads, this parses with the current culture. A null string
            // yields 0, and text that is not an integer throws FormatException.
            return Convert.ToInt32(str);
        }

        /// <summary>
        /// Strings and boxed ints take a direct path. Any other value, such as a long or a JSON
        /// token, is first converted to a JSON token and then read as an int.
        /// </summary>
        public static int Int(this object str)
        {
            if (str is string) return ((string)str).Int();
            if (str is int) return (int)str;

            return JsonConvert.ConvertObject(str).ToObject<int>();
        }

        public static bool Bool(this object str)
        {
            // JSON tokens use the IJsonToken overload, where a null token counts as false. Other
            // values go to Convert.ToBoolean, so a null object gives false and a string must read
            // "true" or "false" in any letter case.
            return str is IJsonToken ? ((IJsonToken)str).Bool() : Convert.ToBoolean(str);
        }

        public static bool Bool(this string str)
        {
            return Convert.ToBoolean(str);
        }

        public static bool Bool(this IJsonToken str)
        {
            return str != null && str.ToObject<bool>();
        }

        public static string[] GetStringArr(this object data)
        {
            return JsonConvert.ConvertObject(data).Select(x => x.ToObject<string>()).ToArray();
        }

        public static int[] GetIntArr(this object data)
        {
            // An int[] is returned as the same instance, so the caller shares it with the source.
            // Any other input is converted to a JSON array, and each element is read as an int.
            var alreadyIntArr = data as int[];

            return alreadyIntArr ?? JsonConvert.ConvertObject(data).Select(x => x.ToObject<int>()).ToArray();
        }

        public static int[][] GetDoubleIntArr(this object data)
        {
            var jarray = JsonConvert.ConvertObject(data);
            // Expects an array of arrays, and rows may differ in length. For example, [[1,2],[3]]
            // gives two rows of lengths 2 and 1.
            return jarray.Select(array => array.Select(x => x.ToObject<int>()).ToArray()).ToArray();
        }

        public static int[] GetIntArrFromString(string input)
        {
            return JsonConvert.DeserializeObject<int[]>(input);
        }

        public static IJsonArray GetJArray(object data)
        {
            return JsonConvert.ConvertObject<IJsonArray>(data);
        }

        public static IJsonArray GetAsJArray(object data)
        {
            // This only casts and does no conversion, so a value that is not already an IJsonArray
            // yields null. GetJArray converts instead.
            return data as IJsonArray;
        }

        public static IJsonToken GetAsJToken(object data)
        {
            return data as IJsonToken;
        }

        public static IJsonObject GetJObject(object obj)
        {
            return JsonConvert.ConvertObject<IJsonObject>(obj);
        }

        public static IJsonToken GetJToken(object obj)
        {
            return JsonConvert.ConvertObject(obj);
        }

        public static Dictionary<string, object> ParseJObject(this object obj)
        {

            // Property values are kept as JSON tokens in the dictionary; they are not converted to
            // plain CLR values.
            return JsonConvert.ConvertObject<IJsonObject>(obj).Properties().ToDictionary(x => x.Name, x => (object)x.Value);
        }

        public static List<Dictionary<string, object>> ParseJArray(this object obj)
        {
            // A list of dictionaries passed in is returned unchanged. Otherwise each array element
            // is parsed with ParseJObject, and the order is kept.
            var alreadyArray = obj as List<Dictionary<string,object>>;
            if (alreadyArray != null) return alreadyArray;

            var jarray = GetJArray(obj);
            var list = new List<Dictionary<string, object>>();
            foreach (var item in jarray)
            {
                list.Add(ParseJObject(item));
            }

            return list;
        }

        public static IDataMessage ParseContext(this IJsonObject arr)
        {
            // A null object gives a null message, not an empty one.
            if (arr == null) return null;
            var dict = new Dictionary<string, object>();
            foreach (var item in arr.Properties())
                dict.Add(item.Name, item.Value);

            return new Message(dict);
        }

        public static bool HasTernaryVal(string text)
        {
            // The group is lazy, so each $T[ block ends at the first ']' after it.
            var d = new Regex(@"\$T\[(.*?)\]");
            var c = d.Matches(text);

            return c.Count != 0;
        }

        /// <summary>
        /// Each $T[condition?ifTrue:ifFalse] block has $M math expanded in both branches. The whole
        /// block is then replaced by the branch that MathParser.ProcessIf selects for the
        /// condition. For example, "$T[c?A:B]" becomes "A" when c holds. Both branches are expanded
        /// before the condition is tested. Text with no block is returned unchanged.
        /// </summary>
        public static string GetTernaryVal(string text)
        {
            var d = new Regex(@"\$T\[(.*?)\]");
            var c = d.Matches(text);
            if (c.Count == 0) return text;

            var result = string.Empty;
            var fl = 0;
            foreach (Match mt in c)
            {
                // The text between the first '?' and any next '?' is split on ':', and only its
                // first two pieces are used. A block with no '?' or no ':' throws
                // IndexOutOfRangeException.
                var s = mt.Groups[1].Value.Split(new[] { '?' });

                var condition = s[0];
                var results = s[1].Split(new[] { ':' });
                var ifTrue = GetCalcText(results[0]);
                var ifFalse = GetCalcText(results[1]);

                fl++;
                var changed = MathParser.ProcessIf(condition) ? ifTrue : ifFalse;
                // The first match builds result from the original text, and later matches edit
                // result. string.Replace changes every identical copy of a block at once.
                if (fl == 1) result = text.Replace(mt.Groups[0].Value, changed);
                result = result.Replace(mt.Groups[0].Value, changed);
            }

            return result;
        }

        /// <summary>
        /// Replaces each $M[expr] with the invariant-culture text of its computed value, so
        /// "a$M[e]b" becomes "a", then the value of e, then "b". Text with no block is returned
        /// unchanged.
        /// </summary>
        public static string GetCalcText(this string text)
        {
            var result = string.Empty;
            var d = new Regex(@"\$M\[(.*?)\]");
            var c = d.Matches(text);
            if (c.Count == 0) return text;
            var fl = 0;

            foreach (Match mt in c)
            {
                fl++;
                if (fl == 1) result = text.Replace(mt.Groups[0].Value, CalculateMath(mt.Groups[1].Value));
                result = result.Replace(mt.Groups[0].Value, CalculateMath(mt.Groups[1].Value));
            }

            return result;
        }

        /// <summary>
        /// Returns the first of $F1 to $F9 found, in list order, paired with true, or (null, false)
        /// if none is found. This is a plain substring test, so text containing "$F12" reports
        /// "$F1".
        /// </summary>
        public static Tuple<string, bool> IsFormat(string text)
        {
            var list = new[] { "$F1", "$F2", "$F3", "$F4", "$F5", "$F6", "$F7", "$F8", "$F9" };

            foreach (var s in list)
            {
                if (text.Contains(s))
                {
                    return new Tuple<string, bool>(s, true);
                }
            }

            return new Tuple<string, bool>(null, false);
        }

        /// <summary>
        /// Rewrites every number in the text through a StaticFormatterShort built from the format
        /// argument. A plain number is formatted with GetFormat(value). A $Fx[number] block loses
        /// its marker and brackets, and its number is formatted with the marker as the format. The
        /// format "not", empty text and a single space are returned untouched. Numbers parse with
        /// the invariant culture. A FormatException is rethrown with the format and the partly
        /// rewritten text in its message.
        /// </summary>
        public static string StrToFormat(this string text, string format = "#,0")
        {
            if (format == "not" || text == " " || text == string.Empty) return text;
            try
            {
                var formatter = new StaticFormatterShort(format);
                // The alternation tries the marked $F.[number] form first, so a marked number
                // counts as one match. Otherwise it takes digit runs with an optional '.' or ','
                // before the final digits, such as "12,5" or ".5".
                var check = new Regex(@"\$F.\[[0-9]*[.,]?[0-9]+\]|[0-9]*[.,]?[0-9]+");
                var match = check.Matches(text);
                if (match.Count == 0) return text;
                foreach (Match mt in match)
                {
                    if (mt.Groups[0].Value.Contains("$F"))
                    {
                        var spl = string.Empty;
                        var formatter2 = new Regex(@"\$F.");
                        var match2 = formatter2.Matches(mt.Groups[0].Value);
                        foreach (Match mt2 in match2)
                        {
                            // The last $F marker in the match wins. The format variable stays
                            // changed for later matches, but only this branch passes it to
                            // GetFormat.
                            format = mt2.Groups[0].Value;
                        }

                        var check2 = new Regex(@"\$F.\[(.*?)\]");
                        var match3 = check2.Matches(mt.Groups[0].Value);
                        foreach (Match mt3 in match3)
                        {
                            spl = mt3.Groups[1].Value;
                            // Stripping the marker and brackets leaves the bare number in spl,
                            // which the next step formats. Replace acts on every copy of that
                            // digit string in the text.
                            text = text.Replace(mt3.Groups[0].Value, mt3.Groups[1].Value);
                        }
                        text = text.Replace(spl, formatter.GetFormat(Convert.ToDouble(spl, CultureInfo.InvariantCulture), format));
                    }
                    else
                    {
                        text = text.Replace(mt.Groups[0].Value, formatter.GetFormat(Convert.ToDouble(mt.Groups[0].Value, CultureInfo.InvariantCulture)));
                    }
                }
                Log.Trace("SLOTENGINE: " + text);
            }
            catch (FormatException e)
            {
                throw new FormatException(string.Format("format: {0}, text: {1}, {2}",format,text,e));
            }

            return text;
        }

        /// <summary>
        /// Null or empty text counts as true. Otherwise the text is expanded with ModifyName and
        /// each $C[...] block is evaluated. Only the last block's result is returned, and expanded
        /// text with no $C block gives false.
        /// </summary>
        public static bool GetCondition(this string text, IDataMessage msg)
        {
            if (String.IsNullOrEmpty(text)) return true;
            var result = false;
            var d = new Regex(@"\$C\[(.*?)\]");
            var c = d.Matches(ModifyName(text, msg));

            foreach (Match mt in c)
            {
                result = MathParser.ProcessIf(mt.Groups[1].Value);
            }

            return result;
        }

        /// <summary>
        /// Variables are substituted first, so the ternary and math blocks see the inserted values.
        /// Ternaries run before free-standing $M blocks. DeepModifyName calls back into this method
        /// for each braced name, so the expansion is recursive. Any failure is rewrapped as an
        /// ArgumentException that carries the text reached so far and the message.
        /// </summary>
        public static string ModifyName(this string text, IDataMessage msg)
        {
            try
            {
                text = DeepModifyName(text, msg);
                text = GetTernaryVal(text);
                text = GetCalcText(text);
            }
            catch (Exception e)
            {
                throw new ArgumentException($"text: {text} - msg: {msg} - {e}");
            }

            return text;
        }

        /// <summary>
        /// Scans character by character over a list of StringBuilders. Text outside braces is
        /// appended to the current builder, and an outermost '{' starts a new builder. When the
        /// matching '}' closes it, the braced content, which may hold nested braces or template
        /// blocks, is expanded with ModifyName. It is then looked up in the message and replaced by
        /// the value's text. For example, "Bet {amount}" with amount 2.5 becomes "Bet 2.5". An
        /// unclosed '{' is dropped and its content is kept as it is.
        /// </summary>
        public static string DeepModifyName(string input, IDataMessage message)
        {
            if (string.IsNullOrEmpty(input)) return input;
            var details = new List<StringBuilder> { new StringBuilder() };
            var scopesCount = 0;
            var index = 0;
            foreach (var c in input)
            {
                if (c == '{')
                {
                    scopesCount++;
                    if (scopesCount == 1)
                    {
                        details.Add(new StringBuilder());
                        index++;
                        continue;
                    }
                }

                if (c == '}')
                {
                    scopesCount--;
                    if (scopesCount == 0)
                    {
                        var varName = ModifyName(details[index].ToString(), message);

                        var containsMessage = message.GetMessage<object>(varName);

                        // A missing value is written as "null". A double or float, including one
                        // unwrapped from a JsonToken, is rewritten with the invariant culture so
                        // the decimal separator is always '.'.
                        var insertString = containsMessage?.ToString() ?? "null";

                        if (containsMessage is JsonToken) containsMessage = ((JsonToken)containsMessage).ToObject<object>();
                        if (containsMessage != null)
                        {
                            switch (containsMessage)
                            {
                                case double i:
                                    insertString = i.ToString(string.Empty, CultureInfo.InvariantCulture);
                                    break;
                                case float i:
                                    insertString = i.ToString(string.Empty, CultureInfo.InvariantCulture);
                                    break;
                            }
                        }

                        // The builder that held the name is replaced by the value, and a fresh
                        // builder collects the text after '}'.
                        details[index] = new StringBuilder(insertString);
                        details.Add(new StringBuilder());
                        index++;
                        continue;
                    }

                    // A '}' with no open brace brings the count below zero and throws
                    // InvalidOperationException.
                    if (scopesCount < 0)
                    {
                        throw new InvalidOperationException($"Invalid count of scopes in {input}");
                    }
                }

                details[index].Append(c);
            }

            if (details.Count != 1)
            {
                return string.Join(string.Empty, details.Select(x => x.ToString()));
            }

            return details[0].ToString();
        }

        /// <summary>
        /// Evaluates the expression with MathParser.Process and returns the result as
        /// invariant-culture text. Each call also registers the named functions with
        /// ParserFunction.
        /// </summary>
        public static string CalculateMath(string expr)
        {
            var result = MathParser.Process(expr);

            ParserFunction.AddFunction("pi", new PiFunction());
            ParserFunction.AddFunction("exp", new ExpFunction());
            ParserFunction.AddFunction("pow", new PowFunction());
            ParserFunction.AddFunction("sin", new SinFunction());
            ParserFunction.AddFunction("abs", new AbsFunction());
            ParserFunction.AddFunction("sqrt", new SqrtFunction());

            return Convert.ToString(result, CultureInfo.InvariantCulture);
        }

        public static string CalculateCondition(string expr)
        {
            // Returns "True" or "False", as Convert.ToString gives for a bool.
            return Convert.ToString(MathParser.ProcessIf(expr));
        }

        /// <summary>
        /// Walks a dot-separated path. The first segment is read from the message, and each later
        /// segment goes one level into the value found so far. For example, "reels.2.id" reads
        /// "reels", then element 2, then key "id". A null or blank key, or a null value on the way,
        /// gives null. Empty segments from doubled dots are skipped.
        /// </summary>
        public static object FindInTree(string key, IDataMessage message)
        {
            if (String.IsNullOrWhiteSpace(key)) return null;

            var keys = key.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            var item = message.GetMessage<object>(keys[0]);
            for (var i = 1; i < keys.Length; i++)
            {
                if (item == null) return null;
                item = FindInTree(keys[i], item);
            }

            return item;
        }

        /// <summary>
        /// Only IList&lt;object&gt; and exactly Dictionary&lt;string, object&gt; are walked, and
        /// any other value gives null. A list needs a numeric segment, or the result is null. A
        /// dictionary key that is absent throws KeyNotFoundException.
        /// </summary>
        private static object FindInTree(string key, object obj)
        {
            switch (obj)
            {
                case IList<object> list:
                {
                    if (int.TryParse(key, out var index))
                    {
                        return list[index];
                    }

                    return null;
                }
                case Dictionary<string, object> dict:
                    return dict[key];
            }

            return null;
        }
    }
}
