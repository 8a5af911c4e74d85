/*
 * Like Type2Bit, but hands out sequential int ids from 0 in order of first request. LastFreeId is
 * the next id to be issued, equal to the count of registered types.
 */
using System;
using System.Collections.Generic;

namespace Evtero;

public class Type2Int
{
    public static readonly Type2Int Default = new Type2Int();

    private readonly Dictionary<Type, int> _dictionary = new Dictionary<Type, int>(50);

    private int _lastFreeId;

    public int LastFreeId
    {
        get { return _lastFreeId; }
    }

    public int GetId<T>()
    {
        return GetId(typeof(T));
    }

    public int GetId(Type type)
    {
        int id;
        lock (_dictionary)
        {
            if(!_dictionary.TryGetValue(type, out id))
            {
                id = _lastFreeId;

                _dictionary.Add(type, id);
                _lastFreeId++;
            }
        }

        return id;
    }
}
