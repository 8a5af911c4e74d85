/*
 * Builds one side-menu button view per icon item, in input order, each created and initialized
 * through the UI factory and then filled with its item's data.
 */
using SYDENOR.Common.View;
using SF.Core;

namespace BRITEVEX.Arena.Arena.SideMenu
{
    public class SideMenuButtonsFactory : ISideMenuButtonsFactory
    {
        private readonly UIFactory _uiFactory;

        public SideMenuButtonsFactory(UIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        public SideMenuButtonView[] GetSideMenuButtons(UiConfigurations.Settings.IconItem[] items)
        {
            // An empty items array gives an empty result array, and no views are created.
            var buttonViews = new SideMenuButtonView[items.Length];
            for (var i = 0; i < items.Length; i++)
            {
                var menuButton = _uiFactory.CreateAndInitialize<SideMenuButtonView>();
                menuButton.SetData(items[i]);
                buttonViews[i] = menuButton;
            }

            return buttonViews;
        }
    }
}
