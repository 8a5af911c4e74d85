/*
 * Fills a template by replacing each token, written between an open and a close delimiter
 * character, with a value registered through With. Values can be registered in any order, and With
 * can be chained because it returns the builder. Build scans the template once from left to right,
 * copying literal text and substituting tokens. It throws InvalidOperationException when a token
 * has no closing character or no registered value. A null template is treated as empty, so Build
 * then returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BRITEVEX.Shared.Factory.Tokenized
{
    public class TemplateTextBuilder
    {
        private readonly string _template;
        private readonly char _open;
        private readonly char _close;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public TemplateTextBuilder(string template, char open, char close)
        {
            _template = template ?? string.Empty;
            _open = open;
            _close = close;
        }

        public TemplateTextBuilder With(string token, string value)
        {
            // Registering the same token again overwrites the earlier value. A null value is
            // stored as an empty string, so Build never appends null.
            _values[token] = value ?? string.Empty;
            return this;
        }

        public string Build()
        {
            var result = new StringBuilder(_template.Length);
            int position = 0;
            // Example with '{' and '}' and With("name", "Ann") on "Hi {name}!": the opener is at 3
            // and the closer at 8, giving token "name". "Hi " and "Ann" are appended and position
            // becomes 9. The next search finds no opener, so "!" is copied and the result is "Hi
            // Ann!".
            while (position < _template.Length)
            {
                int open = _template.IndexOf(_open, position);
                if (open < 0)
                {
                    result.Append(_template, position, _template.Length - position);
                    break;
                }

                // The close search starts after the opener, so the same character can serve as
                // both delimiters, as in "_5_". An opener that appears after the last closer
                // throws instead of being copied as text.
                int close = _template.IndexOf(_close, open + 1);
                if (close < 0)
                {
                    throw new InvalidOperationException(
                        string.Format("Template token opened at {0} is not closed: {1}", open, _template));
                }

                // An adjacent pair such as "{}" yields the empty token, which needs a value
                // registered under "". An inner open character becomes part of the token name.
                string token = _template.Substring(open + 1, close - open - 1);
                string value;
                if (!_values.TryGetValue(token, out value))
                {
                    throw new InvalidOperationException(
                        string.Format("No value for template token '{0}': {1}", token, _template));
                }

                result.Append(_template, position, open - position);
                result.Append(value);
                // Scanning resumes after the closer, so substituted values are never searched for
                // tokens themselves.
                position = close + 1;
            }

            return result.ToString();
        }
    }
}
