/*
 * Supplies the four mega-win popup variants, preferring custom scene resources and falling back to
 * DefaultMegaWinPopupFactory whenever a resource cannot be created. The big-win and dust variants
 * are loaded from explicit paths. Both mega variants use CustomSuperWinPopup, located through its
 * type's resource attribute, and the share variant additionally turns on sharing. Every custom
 * popup receives the factory's win-amount formatter.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Resources;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.CustomWinPopup.Popups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Components.CustomWinPopup
{
    internal class CustomWinPopupFactory : IMegaWinPopupFactory
    {
        public CustomWinPopupFactory(MachinesUIFactory resourceFactory, UIFactory uiFactory,
            IValueFormatter winAmountFormatter)
        {
            _resourceFactory = resourceFactory;
            // Lazy, so the default factory is only built the first time a custom resource fails to
            // load.
            _default = new Lazy<IMegaWinPopupFactory>(() => new DefaultMegaWinPopupFactory(uiFactory));
            _winAmountFormatter = winAmountFormatter;
        }

        public MegaWinPopupBase CreateBigWinPopup()
        {
            CustomMegaWinPopupBase popup;
            if (_resourceFactory.TryCreateAndInitializeWithPath(BigWinPopupPath, out popup))
            {
                // Applies the formatter only to the custom popup; popups from the fallback factory
                // do not receive it.
                return popup.WithWinAmountFormatter(_winAmountFormatter);
            }

            return _default.Value.CreateBigWinPopup();
        }

        public MegaWinPopupBase CreateBigWinWithDustPopup()
        {
            CustomMegaWinPopupBase popup;
            if (_resourceFactory.TryCreateAndInitializeWithPath(MegaWinPopupPath, out popup))
            {
                return popup.WithWinAmountFormatter(_winAmountFormatter);
            }

            return _default.Value.CreateBigWinWithDustPopup();
        }

        public MegaWinPopupBase CreateMegaWinPopup()
        {
            CustomSuperWinPopup popup;
            // No path is given here, so the resource location comes from CustomSuperWinPopup's
            // MachinesSceneResource attribute.
            if (_resourceFactory.TryCreateAndInitialize(out popup))
            {
                return popup.WithWinAmountFormatter(_winAmountFormatter);
            }

            return _default.Value.CreateMegaWinPopup();
        }

        public MegaWinPopupBase CreateMegaWinWithSharePopup()
        {
            CustomSuperWinPopup popup;
            if (_resourceFactory.TryCreateAndInitialize(out popup))
            {
                // WithShare runs before the formatter is set; it finds the share button and starts
                // the show-share state, so the share button must exist in the loaded scene.
                return popup.WithShare().WithWinAmountFormatter(_winAmountFormatter);
            }

            return _default.Value.CreateMegaWinWithSharePopup();
        }

        private const string BigWinPopupPath = "slot/popups/win/big.object";
        private const string MegaWinPopupPath = "slot/popups/win/mega.object";
        private readonly MachinesUIFactory _resourceFactory;
        private readonly Lazy<IMegaWinPopupFactory> _default;
        private readonly IValueFormatter _winAmountFormatter;
    }
}
