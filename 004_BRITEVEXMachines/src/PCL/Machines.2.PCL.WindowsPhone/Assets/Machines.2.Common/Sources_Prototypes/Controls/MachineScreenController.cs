/*
 * Scales and centers slot scenes and supplies a bonus scale when the screen ratio is at or below
 * 4:3, leaving wider screens at their normal size.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines
{
    public class MachineScreenController
    {
        const float SlotScaleFactor4X3 = 0.9f;
        const float WideScaleFactor4X3 = 0.86f;
        const float HightSlotScaleFactor4X3 = 1.0f;
        const float BonusScaleFactor4X3 = 0.8333333f;

        readonly ScreenController _screenController;

        public MachineScreenController (ScreenController screenController)
        {
            _screenController = screenController;
        }

        public float GetBonusScaleFactor()
        {
            // Screens at or below the 4:3 ratio shrink the bonus to 0.8333333, and wider ones keep
            // a scale of 1.
            if (_screenController.ScreenRatio.Ratio <= AspectRatio.Aspect4X3.Ratio)
                return BonusScaleFactor4X3;

            return 1.0f;
        }

        internal void FixSlotSceneForAspects(SceneObject scene, Size screenSize, SlotParams slotParams = null)
        {
            if (_screenController.ScreenRatio.Ratio <= AspectRatio.Aspect4X3.Ratio)
            {
                float scaleFactor = GetScaleFactor4x3(slotParams);

                // Origin and position both go to the screen center, so the scene shrinks around
                // that center; for example, a 1024x768 screen gives (512, 384).
                var origin = new Vector2D(screenSize.Width / 2f, screenSize.Height / 2f);

                scene.Model.Origin   = origin;
                scene.Model.Position = origin;
                scene.Model.Scale    = new Vector2D(scaleFactor, scaleFactor);
            }
        }

        public Rectangle GetGameCoordinateSystem()
        {
            return _screenController.GameCoordinateSystem;
        }

        /// <summary>
        /// With no params or a wide slot the factor is 0.86, four rows give 1.0, and any other slot
        /// gets 0.9.
        /// </summary>
        float GetScaleFactor4x3 (SlotParams slotParams)
        {
            if (slotParams == null)
                return WideScaleFactor4X3;

            if (slotParams.IsWide)
                return WideScaleFactor4X3;

            if (slotParams.SlotRows == 4)
                return HightSlotScaleFactor4X3;

            return SlotScaleFactor4X3;
        }
    }
}
