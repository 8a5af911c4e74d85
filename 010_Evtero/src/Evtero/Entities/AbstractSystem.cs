/*
 * Base for an entity system that its Engine updates each frame in UpdateOrder.
 */
namespace Evtero.Entities
{
    public abstract class AbstractSystem
    {
        private int _updateOrder;

        protected AbstractSystem(Engine engine)
        {
            Engine = engine;
        }

        public Engine Engine { get; private set; }

        public int UpdateOrder
        {
            get { return _updateOrder; }
            set
            {
                if (_updateOrder == value)
                    return;
                _updateOrder = value;
                // Changing the order re-sorts the engine's list and flags it for the next Update,
                // whether or not this system is registered.
                Engine.SortSystems();
            }
        }

        public void Register()
        {
            // Registering twice has no effect, because AddSystem skips systems it already holds.
            Engine.AddSystem(this);
        }

        public void Unregister()
        {
            Engine.RemoveSystem(this);
        }

        public abstract void Update(GameTime time);
    }
}
