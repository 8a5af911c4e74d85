/*
 * Fluent builder for a flat map of request field names to string values. Each typed WithField
 * overload converts its value to a string and funnels into the string overload, which stores it
 * under the key and returns the same builder for chaining. Build returns the live dictionary
 * itself, so later calls on the builder still change what the caller holds.
 */
using System.Collections.Generic;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.Dal.Model.UniformRequest
{
    public sealed class UniformRequest
    {
        private readonly Dictionary<string, string> _fields = new Dictionary<string, string>();
        private const string Separator = ",";
        
        public Dictionary<string, string> Fields => _fields;

        public Dictionary<string, string> Build()
        {
            return Fields;
        }

        public UniformRequest WithField(string key, string value)
        {
            // Assigning through the indexer overwrites an existing key, so the last write wins. A
            // null value is stored rather than skipped, and a null key throws.
            Fields[key] = value;
            return this;
        }

        public UniformRequest WithFieldIfNotNull(string key, string value)
        {
            // Unlike WithField, this skips empty strings as well as nulls.
            if (!string.IsNullOrEmpty(value))
            {
                WithField(key, value);
            }
            return this;
        }

        /// <summary>
        /// The user, social-network and session helpers differ only in key spelling, camel case or
        /// underscore. Use the one the target endpoint expects.
        /// </summary>
        public UniformRequest WithUserIdCamelCase(string value)
        {
            return WithField("userId", value);
        }

        public UniformRequest WithUserIdUnderscore(string value)
        {
            return WithField("user_id", value);
        }

        public UniformRequest WithUserSnIdUnderscore(string value)
        {
            return WithField("user_sn_id", value);
        }

        public UniformRequest WithUserSnIdCamelCase(string value)
        {
            return WithField("userSnId", value);
        }

        public UniformRequest WithSessionIdCamelCase(string value)
        {
            return WithField("sessionId", value);
        }

        public UniformRequest WithSessionIdUnderscore(string value)
        {
            return WithField("session_id", value);
        }

        public UniformRequest WithField(string key, string[] value)
        {
            // Joins with commas, so {"a","b"} becomes "a,b". An empty array stores an empty
            // string, and a null array stores null under the key.
            return WithField(key, value != null ? string.Join(Separator, value) : null);
        }
        
        public UniformRequest WithField(string key, byte value)
        {
            // Widened to int and then formatted by the int overload.
            return WithField(key, (int) value);
        }

        public UniformRequest WithField(string key, int value)
        {
            return WithField(key, value.ToStringFast());
        }

        public UniformRequest WithField(string key, long value)
        {
            return WithField(key, value.ToStringFast());
        }

        public UniformRequest WithField(string key, int? value)
        {
            // A null int stores a null value; the key is still added.
            return WithField(key, value.HasValue ? value.Value.ToStringFast() : null);
        }

        public UniformRequest WithField(string key, bool value)
        {
            // bool.ToString gives "True" or "False", with a capital first letter.
            return WithField(key, value.ToString());
        }

        public UniformRequest WithField(string key, string format, params object[] args)
        {
            // string.Format throws FormatException if the format's placeholders don't match args.
            return WithField(key, string.Format(format, args));
        }

        public UniformRequest WithField(string key, long[] value)
        {
            // {1,2} becomes "1,2"; null is handled as in the string-array overload.
            return WithField(key, value != null ? string.Join(Separator, value) : null);
        }

        public UniformRequest WithField(string key, int[] value)
        {
            return WithField(key, value != null ? string.Join(Separator, value) : null);
        }
    }
}
