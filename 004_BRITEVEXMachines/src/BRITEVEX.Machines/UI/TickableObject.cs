using Evtero;
using Evtero.Components;
using Evtero.Scene;

namespace BRITEVEX.Machines.UI
{
    /// <summary>
    /// Scene object that the game itself updates (not hung in a scene): its children (sounds, panels)
    /// keep ticking while the slot's own scene is stopped. Active follows whether it ticks.
    /// </summary>
    public class TickableObject : SceneObject
    {
        public TickableObject(Game game) : base(game, null)
        {
            game.AddComponent(this);
        }

        public bool Active
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Game != null)
                Game.RemoveComponent(this, ComponentRemoveMode.None);
            base.Dispose(disposing);
        }
    }
}
