/*
 * Declares a cancellable content view with a Unit result. It exposes two click events, its Game
 * and a sets container, and offers a show call and a fade-out call for each show mode: standalone
 * and as part of something else.
 */
using System;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.View
{
    internal interface IUnlockShinySetsScreenPopup : IContentViewWithResult<Unit, AbstractNode>, ICancellable
    {
        event Action ThatsLitClicked;
        event Action CloseClicked;

        Game SceneGame { get; }
        ContainerNode SetsContainer { get; }
        
        void ShowStandalone();
        void ShowAsPartOf();

        void FadeOutStandalone();
		void FadeOutAsPartOf();
    }
}
