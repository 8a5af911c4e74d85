/*
 * A set that also exposes its contents as an array. Add and Remove mark the snapshot dirty only
 * when they changed the HashSet, and Clear marks it dirty always. Array rebuilds the snapshot on
 * the next read, so callers get the same array instance until the set changes, in HashSet
 * enumeration order.
 */
using System.Collections.Generic;

namespace Evtero;

public class SetArray<T> : IArrayHolder<T>
{
    private T[] entities = new T[0];
    private HashSet<T> hash = new HashSet<T>();
    private bool dirty;

    public T[] Array
    {
        get
        {
            if (dirty)
            {
                entities = new T[hash.Count];
                hash.CopyTo(entities);
                dirty = false;
            }

            return entities;
        }
    }

    public bool Add(T entity)
    {
        var result = hash.Add(entity);
        dirty |= result;
        return result;
    }

    public bool Remove(T entity)
    {
        var result = hash.Remove(entity);
        dirty |= result;
        return result;
    }

    public void Clear()
    {
        hash.Clear();
        dirty = true;
    }
}
