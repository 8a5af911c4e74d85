/*
 * Builds a URL by appending name=value pairs to a base string, and returns itself so calls can
 * chain. The first argument gets a '?' prefix and later ones get '&'. Only values are
 * percent-escaped; names go in as given. For example, base "me" with fields "id,name" and then
 * limit 5 builds "me?fields=id%2Cname&limit=5".
 */
using System;
using System.Text;

namespace Facebook.Common
{
    /// <summary>
    /// A builder intended to build query string sequences in a clear and doesn't wanna go crazy way.
    /// </summary>
    public class UriQueryBuilder
    {
        /// <summary>
        /// Set after the first argument so the separator switches from '?' to '&amp;'.
        /// </summary>
        private bool _hasArguments;

        private readonly StringBuilder _stringBuilder = new StringBuilder();

        public UriQueryBuilder(string baseUri)
        {
            _stringBuilder.Append(baseUri);
        }

        public UriQueryBuilder AppendArgument(string name, string value)
        {
            if (!_hasArguments)
            {
                _stringBuilder.Append("?");
                _hasArguments = true;
                _stringBuilder.AppendFormat("{0}={1}", name, Escape(value));
            }
            else
            {
                _stringBuilder.AppendFormat("&{0}={1}", name, Escape(value));
            }
            return this;
        }

        public UriQueryBuilder AppendArgument(string name, object value)
        {
            return AppendArgument(name, value.ToString());
        }

        /// <summary>
        /// value.ToString runs only when condition is true, so a null value is allowed when the
        /// argument is skipped.
        /// </summary>
        public UriQueryBuilder AppendArgumentIf(bool condition, string name, object value)
        {
            if (condition)
            {
                return AppendArgument(name, value.ToString());
            }
            return this;
        }

        public string Build()
        {
            return _stringBuilder.ToString();
        }

        public override string ToString()
        {
            return Build();
        }

        private string Escape(string fragment)
        {
            // Null or empty values become an empty string, giving "name=" with nothing after it.
            if (string.IsNullOrEmpty(fragment))
            {
                return string.Empty;
            }

            return Uri.EscapeDataString(fragment);
        }
    }
}
