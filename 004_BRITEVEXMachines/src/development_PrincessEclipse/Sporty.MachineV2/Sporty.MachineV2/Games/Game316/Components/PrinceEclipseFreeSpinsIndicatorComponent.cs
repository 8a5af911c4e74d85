/*
 * Moves the free-spin indicator once, after the base initialization, to the right by its own
 * scaled width; for example, a width of 200 at scale 0.5 shifts it by 100 units.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            SceneObject freeSpinIndicatorObject = GameEnvironment.FreeSpinIndicator.SceneObject;
            freeSpinIndicatorObject.Model.Position += new Vector2D(freeSpinIndicatorObject.Model.Size.Width*freeSpinIndicatorObject.Model.Scale.X, 0);
        }
    }
}
