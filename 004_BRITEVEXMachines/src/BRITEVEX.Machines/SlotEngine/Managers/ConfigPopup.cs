/*
 * A popup whose back-button handling can be turned off. When it is built with ignoreEsc set to
 * true, OnBackButton returns early and the base back-button behaviour never runs.
 */
namespace BRITEVEX.Machines.SlotEngine.Managers
{
    using SYDENOR.Common.UI;
    using Evtero.Content;
    using Evtero.Scene.V3;
    using BRITEVEX.CommonViews.Contracts;
    using BRITEVEX.Machines.UI;
    using System;

    [MachinesSceneResource]
    public class ConfigPopup : PopupV3<SharingPopupResult>
    {
        private readonly bool _ignoreEsc;

        public event Action Cancelled;

        public ConfigPopup(ContainerNode rootNode, IHierarchicContentManager contentManager, bool ignoreEsc=false) : base(rootNode, contentManager)
        {
            _ignoreEsc = ignoreEsc;
        }

        protected override void OnBackButton()
        {
            if (_ignoreEsc) return;
            base.OnBackButton();
        }

    }
}
