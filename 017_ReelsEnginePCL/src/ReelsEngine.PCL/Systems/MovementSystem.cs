/*
 * Moves each entity with a position and a velocity by adding the velocity to the position once per
 * frame. The velocity is a per-frame amount and is not scaled by elapsed time.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class MovementSystem : AbstractSystem
    {
        private Index positionIndex;
        private Index velocityIndex;

        private Filter speedFilter;
        private IArrayHolder<Entity> movable;

        public MovementSystem(Engine engine)
            : base(engine)
        {
            positionIndex = engine.GetComponentIndex(ComponentNames.Position);
            velocityIndex = engine.GetComponentIndex(ComponentNames.Velocity);

            speedFilter = engine.GetFilterByIndex(positionIndex, velocityIndex);
            movable = engine.GetEntities(speedFilter);
        }

        public override void Update(GameTime time)
        {
            Entity[] array = this.movable.Array;
            for (int i = 0; i < array.Length; i++)
            {
                // For example, position (0, 120) with velocity (0, -15) becomes (0, 105), and the
                // result is written back with Set.
                Vector2D position = array[i].Get<Vector2D>(this.positionIndex);
                Vector2D velocity = array[i].Get<Vector2D>(this.velocityIndex);
                position.X += velocity.X;
                position.Y += velocity.Y;
                array[i].Set<Vector2D>(this.positionIndex, position);
            }
        }
    }
}
