/*
 * Contract for the side menu: it raises a bool on menu clicks and a FeatureIcon on button clicks,
 * receives its buttons and fade container, highlights one button, and shows or hides its toggle
 * button. Opening and closing return tasks, so callers can await the transition before acting.
 */
namespace BRITEVEX.Arena.Arena.SideMenu
{
    using System;
    using System.Threading.Tasks;

    using Evtero.Scene.V3;

    using BRITEVEX.Arena.UiConfigurations.Settings;

    public interface ISideMenuView
    {
        event Action<bool> SideMenuClicked;

        event Action<FeatureIcon> SideMenuButtonClicked;

        /// <summary>
        /// Nodes that the touch hook is to ignore, exposed as an array.
        /// </summary>
        AbstractNode[] IgnoredObjectsForTouchHook { get; }

        void SetFadeContainer(ContainerNode container);

        void SetMenuButtons(SideMenuButtonView[] buttonContainers);

        void SetHighlightedButton(FeatureIcon buttonId);

        void ShowSideMenuButton();

        void HideSideMenuButton();

        Task OpenSideMenuAsync();

        Task CloseSideMenuAsync();
    }
}
