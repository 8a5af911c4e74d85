/*
 * Builds query strings two ways: an instance appends name=value pairs to a base URI one at a time,
 * while the static Build turns an object's public fields and properties, or a dictionary's
 * entries, into a whole query. Values become text by type: strings as they are, booleans in lower
 * case, enums by name, primitive numbers and decimals in invariant culture, anything else as JSON.
 * Names and values are percent-escaped, with spaces as + in form mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace Core.Http
{
    public class UriQueryBuilder : IDisposable
    {
        private StringBuilder _uri;

        public UriQueryBuilder(string baseUri, bool isDecoded = true)
        {
            // With isDecoded an absolute base is normalised through AbsoluteUri, which escapes
            // characters such as spaces; relative or unparsable bases are kept as given.
            _uri = new StringBuilder(isDecoded && Uri.TryCreate(baseUri, UriKind.Absolute, out Uri parsed) ? parsed.AbsoluteUri : baseUri);
        }

        public UriQueryBuilder AppendArgument(string name, object value)
        {
            // A null value gives an empty value, e.g. "name=", unlike the static Build, which
            // skips nulls.
            string text = value == null ? string.Empty : ToText(value);
            _uri.Append(_uri.ToString().IndexOf('?') < 0 ? '?' : '&').Append(Escape(name, false)).Append('=').Append(Escape(text, false));
            return this;
        }

        public UriQueryBuilder AppendArgumentIf(bool condition, string name, object value)
        {
            return condition ? AppendArgument(name, value) : this;
        }

        public string Build()
        {
            return _uri.ToString();
        }

        public override string ToString()
        {
            return Build();
        }

        /// <summary>
        /// Only empties the buffer; Build afterwards returns an empty string.
        /// </summary>
        public void Dispose()
        {
            _uri.Clear();
        }

        public static string Build(string uri, object request, bool isForm)
        {
            string query = Build(request, isForm);
            // An empty query returns the uri unchanged, without a trailing ?.
            if (query.Length == 0)
            {
                return uri;
            }
            return uri + (uri.IndexOf('?') < 0 ? "?" : "&") + query;
        }

        public static string Build(object request, bool isForm = false)
        {
            var builder = new StringBuilder();
            foreach (var pair in GetFields(request))
            {
                // Null members are left out entirely, e.g. {A=1, B=null} gives A=1.
                if (pair.Value == null)
                {
                    continue;
                }
                if (builder.Length > 0)
                {
                    builder.Append('&');
                }
                builder.Append(Escape(pair.Key, isForm)).Append('=').Append(Escape(ToText(pair.Value), isForm));
            }
            return builder.ToString();
        }

        private static IEnumerable<KeyValuePair<string, object>> GetFields(object request)
        {
            if (request == null)
            {
                return Enumerable.Empty<KeyValuePair<string, object>>();
            }
            if (request is IDictionary dictionary)
            {
                // Keys are stringified with ToString; the list is built at once, so the dictionary
                // is read during this call.
                return dictionary.Keys.Cast<object>().Select(k => new KeyValuePair<string, object>(k.ToString(), dictionary[k])).ToList();
            }
            Type type = request.GetType();
            // Public instance fields come first, then readable non-indexer properties, each in the
            // order reflection returns them.
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => new KeyValuePair<string, object>(f.Name, f.GetValue(request)));
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(request)));
            return fields.Concat(properties).ToList();
        }

        private static string ToText(object value)
        {
            switch (value)
            {
                case string s: return s;
                case bool b: return b ? "true" : "false";
                case Enum e: return e.ToString();
                // Only primitives and decimal use invariant formatting, so 1.5 stays 1.5 under any
                // culture; DateTime and other formattable types fall through to JSON.
                case IFormattable f when value.GetType().IsPrimitive || value is decimal: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return JsonConvert.SerializeObject(value);
            }
        }

        private static string Escape(string text, bool isForm)
        {
            string escaped = Uri.EscapeDataString(text);
            // Form mode turns escaped spaces into +, e.g. "a b" becomes a+b instead of a%20b.
            return isForm ? escaped.Replace("%20", "+") : escaped;
        }
    }
}
