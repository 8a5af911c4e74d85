using Evtero.Entities;

namespace Evtero.Ext
{
    public static class EntityExtensions
    {
        /// <summary>
        /// Sets the entity's icon (drawable) index; an absent entity (e.g. a reel still spinning has no stopped
        /// entity) is skipped and answers false.
        /// </summary>
        public static bool TrySetEntityIndex(this Entity entity, Index index, int value)
        {
            if (entity == null)
                return false;
            entity.Set(index, value);
            return true;
        }
    }
}
