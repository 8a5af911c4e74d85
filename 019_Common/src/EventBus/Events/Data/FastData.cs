/*
 * Tries to turn an object into T. It first attempts a direct type match. Null succeeds only for
 * types whose default is null. Otherwise, a string-keyed dictionary, or the output of an
 * IFastSerializable's Serialize, is fed into a new T through Deserialize, provided T implements
 * IFastDeserializable and has a parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace EventBus.Events.Data
{
    internal static class FastData
    {
        public static bool TryConvert<T>(object value, out T result)
        {
            if (value is T typed)
            {
                result = typed;
                return true;
            }
            if (value == null)
            {
                result = default(T);
                // For a value type such as int, a null input returns false and sets result to 0.
                return default(T) == null || typeof(T) == typeof(object);
            }
            IDictionary<string, object> data = value as IDictionary<string, object> ?? (value as IFastSerializable)?.Serialize();
            // For example, UnitSerializable converted to another IFastDeserializable type passes
            // that type an empty dictionary.
            if (data != null && typeof(IFastDeserializable).IsAssignableFrom(typeof(T)) && typeof(T).GetConstructor(Type.EmptyTypes) != null)
            {
                var target = (IFastDeserializable)Activator.CreateInstance(typeof(T));
                target.Deserialize(data);
                result = (T)target;
                return true;
            }
            result = default(T);
            return false;
        }
    }
}
