/*
 * Hands out one lazily created instance per section type; the lock makes concurrent first calls
 * for a type share the same instance.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Settings
{
    public class ServerConfigSource
    {
        private readonly Dictionary<Type, object> _sections = new Dictionary<Type, object>();

        public T Get<T>() where T : new()
        {
            lock (_sections)
            {
                object section;
                if (!_sections.TryGetValue(typeof(T), out section))
                {
                    // Created with the parameterless constructor on first request.
                    section = new T();
                    _sections[typeof(T)] = section;
                }
                return (T)section;
            }
        }
    }
}
