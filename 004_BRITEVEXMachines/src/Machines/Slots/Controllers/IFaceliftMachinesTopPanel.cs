/*
 * Contract for the machine top panel, which exposes its controller, node, promotions view and free
 * spin indicator and raises back and cheat actions. It also accepts touch hooks, diving events and
 * the orientation, and plays a level-up animation. Load, Unload and Dispose manage its lifetime.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Screen;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Slots;
using BRITEVEX.Promotions.Contracts.View;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Bind
{
    public interface IFaceliftMachinesTopPanel
    {
        ControllerBase GetControllerBase { get; }

        IPromotionsView PromotionView { get; }

        AbstractNode TopPanel { get; }

        void SetTouchHook(TouchHook touchHook);

        bool DispatchDivingEvent(IEvent e);

        IFreeSpinIndicator FreeSpinIndicator { get; }

        event System.Action BackAction;

        event System.Action CheatTopPanelAction;

        event System.Action ConfigInfinityCheatTopPanelAction;

        void ShowBackButton(ArenaRoom room, bool isAdventureRoom);

        void Dispose();

        void Unload();

        void Load();

        void SetOrientationMode(GameOrientation orientation);

        Task ShowLevelUpAnimation();
    }
}
