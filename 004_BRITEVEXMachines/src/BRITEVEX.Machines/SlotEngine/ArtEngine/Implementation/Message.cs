/*
 * Art-engine message backed by a string-to-object dictionary. Values are read by exact key or,
 * failing that, by a dotted path walked through JSON tokens, string-keyed dictionaries and lists,
 * then returned as the requested type by direct cast, JSON conversion or IConvertible conversion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using JsonParser.Contract;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class Message : IDataMessage, IShowPopupEventInfo
    {
        private readonly Dictionary<string, object> _data;

        public Message(Dictionary<string, object> data)
        {
            // A null dictionary becomes empty, so lookups fail instead of throwing.
            _data = data ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// Shared empty instance; it holds no data.
        /// </summary>
        public static readonly Message EmptyMsg = new Message(null);

        public bool TryGetMessage<T>(string key, out T value)
        {
            value = default(T);
            if (key == null)
                return false;

            object found;
            // The exact key wins; the dotted path is tried only when there is no entry named key
            // itself.
            if (!_data.TryGetValue(key, out found) && !TryFindPath(key, out found))
                return false;

            // A stored null counts as found and yields default(T).
            if (found == null || found is T)
            {
                value = found == null ? default(T) : (T)found;
                return true;
            }

            var token = found as IJsonToken;
            if (token != null)
            {
                value = token.ToObject<T>();
                return true;
            }

            // Conversion uses the invariant culture, so a stored long 5 read as int gives 5; a
            // failed conversion such as "abc" to int throws from Convert.ChangeType.
            if (found is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                value = (T)Convert.ChangeType(found, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike TryGetMessage, a missing or unconvertible value throws ArgumentException.
        /// </summary>
        public T GetMessage<T>(string key)
        {
            T value;
            if (TryGetMessage(key, out value))
                return value;

            throw new ArgumentException("don't found key: \"" + key + "\"");
        }

        private bool TryFindPath(string key, out object found)
        {
            found = null;
            // "reels.0.id" reads data["reels"], then element 0, then "id"; a key without a dot
            // never reaches here with a result.
            var keys = key.Split('.');
            if (keys.Length < 2 || !_data.TryGetValue(keys[0], out found))
                return false;

            for (var i = 1; i < keys.Length; i++)
            {
                if (!TryStep(found, keys[i], out found))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Numeric segments index JSON tokens and lists, with list bounds checked; a dictionary
        /// always looks the segment up as text, and a null from a JSON token means missing.
        /// </summary>
        private static bool TryStep(object item, string key, out object found)
        {
            found = null;
            int index;
            var isIndex = int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out index);
            switch (item)
            {
                case IJsonToken token:
                    found = isIndex ? token[index] : token[key];
                    return found != null;
                case IDictionary<string, object> dict:
                    return dict.TryGetValue(key, out found);
                case IList list when isIndex && index >= 0 && index < list.Count:
                    found = list[index];
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Lists only the top-level keys, not the values.
        /// </summary>
        public override string ToString()
        {
            return "Message[" + string.Join(", ", _data.Keys) + "]";
        }
    }
}
