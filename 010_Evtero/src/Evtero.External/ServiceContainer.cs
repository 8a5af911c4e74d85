/*
 * Holds services keyed by Type. AddService registers a creator, and the first registration for a
 * type wins. GetService creates the instance on first request and caches it, while CreateService
 * calls the creator for a new object each time. Every dictionary access is made under one lock.
 */
using System;
using System.Collections.Generic;

namespace Evtero
{
    public class ServiceContainer
    {
        private readonly object                                          lockObject = new object();
        private readonly Dictionary<Type, Tuple<object, Func<object>>>   dictionary =
                         new Dictionary<Type, Tuple<object, Func<object>>>();

        public void AddService<T>(Func<object> creator)
        {
            AddService(typeof(T), creator);
            
        }

        public void AddService(Type type, Func<object> creator)
        {
            lock (lockObject)
            {
                // A second registration for the same type is ignored and does not replace the
                // first.
                if (!dictionary.ContainsKey(type))
                {
                    dictionary.Add(type, Tuple.Create((object)null, creator));
                }
            }
        }

        public object GetService(Type type)
        {
            object obj = null;
            Tuple<object, Func<object>> pair;
            Func<object> creator;
            lock (lockObject)
            {
                pair = null;
                if (dictionary.TryGetValue(type, out pair) && pair != null)
                {
                    // Tuples are immutable, so the entry is replaced with one that holds the
                    // created instance. The creator runs inside the lock, so concurrent first
                    // requests share one instance.
                    if (pair.Item1 == null)
                    {
                        creator = pair.Item2;

                        dictionary.Remove(type);
                        pair = Tuple.Create(creator(), creator);
                        dictionary.Add(type, pair);
                    }
                    obj = pair.Item1;
                }
            }
            // Null for an unregistered type, or when the creator returned null; in that case the
            // creator runs again on the next request.
            return obj;
        }

        public T GetService<T>() where T : class
        {
            // as yields null when the stored object is not a T.
            return GetService(typeof(T)) as T;
        }

        public object CreateService(Type type)
        {
            Tuple<object, Func<object>> creator = null;

            lock (lockObject)
            {
                dictionary.TryGetValue(type, out creator);
            }
            // The creator runs outside the lock.
            return creator.Item2();
        }

        public T CreateService<T>()  where T : class
        {
            return CreateService(typeof(T)) as T;
        }

        public void RemoveService<T>()
        {
            RemoveService(typeof(T));
        }

        public void RemoveService(Type type)
        {
            lock (lockObject)
            {
                dictionary.Remove(type);
            }
        }
    }
}
