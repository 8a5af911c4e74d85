/*
 * Installs FlamingDevilsIconModel as the game's icon model and keeps a typed reference to it. The
 * component follows the slot state's general free-spin start and stop events. Start switches icons
 * to their free-spin look, and stop switches them back. The subscriptions live between OnStart and
 * OnStop, and the typed reference is taken in OnInitialize after the base initialization.
 */
namespace BRITEVEX.Machines.Slots.Games.Game261
{
    using Evtero;
    using Evtero.Scene;
    using ReelsEngine;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;

    public class FlamingDevilsIconModelComponent : IconModelComponent
    {
        private FlamingDevilsIconModel _iconModel;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Read after base.OnInitialize so that GameEnvironment.IconModel is set when it is
            // cast.
            _iconModel = GameEnvironment.IconModel as FlamingDevilsIconModel;
        }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new FlamingDevilsIconModel(icons, sounds, CreateIconNameConvention(), (FastString)"");
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreeSpins;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreeSpins;
        }

        private void OnEndFreeSpins(SpinResponseEx spinResponseEx)
        {
            _iconModel.ToDefaultIcons();
        }

        private void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            _iconModel.ToFreeSpinIcons();
        }
    }
}
