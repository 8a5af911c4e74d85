/*
 * Hands each distinct Type a one-bit ulong mask, with bit positions counting up from 0 in order of
 * first request, under a lock so concurrent callers agree; repeat calls return the same mask.
 * Default is a shared static instance.
 */
using System;
using System.Collections.Generic;

namespace Evtero;

public class Type2Bit
{
    public static readonly Type2Bit Default = new Type2Bit();
    private readonly Dictionary<Type, ulong> _dictionary = new Dictionary<Type, ulong>();
    private int _currentBit;

    public ulong GetBit<T>()
    {
        return GetBit(typeof(T));
    }

    public ulong GetBit(Type type)
    {
        ulong id;
        lock (_dictionary)
        {
            if(!_dictionary.TryGetValue(type, out id))
            {
                id = 1UL << _currentBit;

                _dictionary.Add(type, id);
                _currentBit++;
            }
        }

        return id;
    }
}
