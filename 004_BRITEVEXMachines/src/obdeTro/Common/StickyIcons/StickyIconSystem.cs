/*
 * On every Update, this entity system strips the component named at construction from each entity
 * that carries both that component and the sticky marker. The filter and entity holder are built
 * once in the constructor and reused each frame. Entities without the marker keep the component.
 */
using Evtero;
using Evtero.Entities;

namespace BRITEVEX.Machines.Slots.Games.Common.StickyIcons
{
    public class StickyIconSystem : AbstractSystem
    {
        public static readonly FastString StickyIconMarker = FastString.Make("StickyAnim");
        private readonly IArrayHolder<Entity> _icons;
        private readonly FastString _componentName;

        public StickyIconSystem(Engine engine, FastString componentName) : base(engine)
        {
            _componentName = componentName;
            var index = engine.GetComponentIndex(componentName);
            var stickyIndex = engine.GetComponentIndex(StickyIconMarker);
            var filter = engine.GetFilterByIndex(index,stickyIndex);
            _icons = engine.GetEntities(filter);
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _icons.Array)
            {
                entity.RemoveComponent(_componentName);
            }
        }
    }
}
