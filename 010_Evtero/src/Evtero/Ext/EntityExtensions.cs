/*
 * Sets an indexed integer on an entity, and returns false without doing anything when the entity
 * is null.
 */
using Evtero.Entities;

namespace Evtero.Ext
{
    public static class EntityExtensions
    {
        public static bool TrySetEntityIndex(this Entity entity, Index index, int value)
        {
            if (entity == null)
                return false;
            entity.Set(index, value);
            return true;
        }
    }
}
