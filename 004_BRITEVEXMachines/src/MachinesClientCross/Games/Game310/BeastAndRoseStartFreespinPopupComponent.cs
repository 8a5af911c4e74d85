/*
 * Shows the Game310 free-spin start popup and, for additional free spins, plays the
 * reels_free_spin sound object alongside it. OnInitialize finds that object by a breadth-first
 * search of the root scene. OnStartFreespins attaches the object to the tickable object and posts
 * its popup event before showing the popup, then detaches it once the popup task finishes.
 */
using Autofac;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game310
{
    class BeastAndRoseStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private const string SoundObjectName = "reels_free_spin";
        private const string PopupStateName = "popup";
        private SceneObject _freespinSoundObject;

        public BeastAndRoseStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _freespinSoundObject = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)SoundObjectName);
        }  
        
        protected async override void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            var isAdditional = IsAdditionalFreespins(current, previous);

            // The state machine is resumed at the end whether or not a popup is shown, and only
            // after any popup has been awaited.
            if (BeginFreeSpins(current, previous))
            {
                if (isAdditional)
                {
                    // The sound object is attached only while an additional-free-spins popup is
                    // shown; the non-additional path never touches it.
                    GameEnvironment.TickableObject.AddChild(_freespinSoundObject);
                    _freespinSoundObject.PostStateMachineEvent((FastString)PopupStateName);
                }
                await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreatePopup(current, previous));
                if (isAdditional)
                {
                    GameEnvironment.TickableObject.RemoveChild(_freespinSoundObject);
                }
            }
            StateMachine.Resume();
        }
    }
}
