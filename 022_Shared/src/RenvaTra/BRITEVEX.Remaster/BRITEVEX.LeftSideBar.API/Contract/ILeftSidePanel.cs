/*
 * Left side bar contracts: a panel interface with visibility, per-type button control, size and
 * state events, plus enums for panel state, actions, types and showing mode.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace BRITEVEX.LeftSideBar
{
    public interface ILeftSidePanel
    {
        event Action<float> WidthChanged;
        event Action<LeftPanelType> TabClicked;
        event Action Activated;
        event Action Deactivated;

        /// <summary>
        /// The event delegate returns Task, and with several handlers, invoking it returns only the
        /// last handler's task.
        /// </summary>
        event Func<ShowMeModel, Task> ShowMeRequested;

        void ShowPanel();

        void HidePanel();

        void ShowButton(LeftPanelType panelType);

        void HideButton(LeftPanelType panelType);

        AbstractNode Content { get; }

        float Offset { get; }

        LeftPanelType PanelType { get; }

        PanelShowingMode ShowingMode { get; }

        bool IsMinimized { get; }
    }

    /// <summary>
    /// Unknown is 0, so an unset state reads as Unknown.
    /// </summary>
    public enum LeftPanelState
    {
        Unknown,

        /// <summary>
        /// Panel is created and bound with LeftBar.
        /// </summary>
        Registered,

        /// <summary>
        /// Panel is added to content.
        /// </summary>
        Added,

        /// <summary>
        /// Panel is the first in the array - shown to user
        /// </summary>
        ShowedWithHighestPriority
    }

    public enum LeftPanelAction
    {
        ShowPanel,

        AddButton,
        
        RemoveButton
    }

    /// <summary>
    /// Flags enum, so types combine with bitwise OR; for example, Tournamania | Saga is 0x101, and
    /// Nothing and None are both 0.
    /// </summary>
    [Flags]
    public enum LeftPanelType
    {
        Nothing           = 0,
        None              = Nothing,
        Tournamania       = 0x00000001,
        SnakeAndLadder    = 0x00000002,
        /// <summary>
        /// OnBoardingProgress is 0x8 and bit 0x4 has no member; ONBOARDING aliases it.
        /// </summary>
        OnBoardingProgress = 0x000000008,
        ONBOARDING        = OnBoardingProgress,
        BlastGame         = 0x00000010,
        HiddenObjects     = 0x00000020,
        Adventure         = 0x00000040,
        Widgets           = 0x00000080,
        Saga              = 0x00000100
    }

    /// <summary>
    /// DefaultMode is 0, the default.
    /// </summary>
    public enum PanelShowingMode
    {
        DefaultMode,

        WidgetsMode
    }
}
