/*
 * Defines arena components built on controller components, with close, hide-UI and show-UI events,
 * a settable stop token, destination and canvas provider, plus enums naming arena destinations,
 * navigation types, rooms and canvases. The enums carry many aliases that share one value, so a
 * switch cannot list two aliases of the same value as separate cases, and ToString on such a value
 * may print any of its names.
 */
using System;
using System.Threading;
using Evtero.Scene.V3;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Common;

namespace BRITEVEX.Contracts.Arena
{
    public interface IArenaComponent : IControllerComponent
    {
        /// <summary>
        /// The handler receives a CancellationTokenSource, not a token, so it can cancel as well as
        /// observe.
        /// </summary>
        event Action<CancellationTokenSource> OnClose;

        event Action OnHideUi;

        event Action OnShowUi;

        CancellationToken ArenaStopToken { get; set; }

        ArenaDestination ArenaDestination { get; set; }

        ICanvasProvider Provider { get; set; }
    }

    public enum ArenaDestination
    {
        Default,
        CollectFreeSpins,
        Tournamania,
        TournamaniaHistory,
        TournamaniaInfoAvatars,
        AdventuresMapMachineComplete,
        AdventureMap,
        AdventureMapFromWidget,
        CollectiblesAlbum,
        SocialLiftFromMachine,
        Tournomania = Tournamania,
        TournomaniaInfo = TournamaniaInfoAvatars,
        CompletedTournaments = TournamaniaHistory,
        UiStates = Default,
        CheckStatej = Default,
        ArenaLobby = Default,
        // values chosen
        None = Default,
        SocialLift = SocialLiftFromMachine,
        /// <summary>
        /// Implicit members run from Default 0 to SocialLiftFromMachine 9, so BasicGame at 10 and
        /// ClassicGame at 11 continue after them.
        /// </summary>
        BasicGame = 10,
        ClassicGame = 11,
        AdventureLevelPopup = AdventureMap,
        Adventure = AdventureMap,
        SocialLiftPopup = SocialLiftFromMachine,
        Lobby = Default,
        LobbyAllGames = Default,
        Reels = Default,
        Card = Default,
        LobbyFromGame = Default,
        NoChange = Default
    }

    public enum ArenaNavigationType
    {
        SingleRoom,
        MultiRoom,
        OneRoom = SingleRoom,
        Map = MultiRoom,
        OneScreen = SingleRoom,
        Horizontally = MultiRoom
    }

    public enum ArenaRoom
    {
        Default,
        Classic,
        Favorites,
        All = Default,
        SlotClassic = Classic,
        ClassicArena = Classic,
        Main = Default,
        SlotsLobby = Default,
        MegaRoom = Default,
        DefaultArena = Default,
        ClassicSlotRoom = Classic,
        FavoritesRoom = Favorites
    }

    /// <summary>
    /// ArenaPanel is 0 and ViewContext 7; Background and TopUi reuse ArenaPanel and TopPanel.
    /// </summary>
    public enum CanvasType
    {
        ArenaPanel,
        BehindTopPanel,
        ArenaSideMenu,
        BottomPanel,
        Jackpot,
        TopPanel,
        TopMostView,
        ViewContext,
        Background = ArenaPanel,
        TopUi = TopPanel
    }

    public interface ICanvasProvider
    {
        ContainerNode GetCanvas(CanvasType type);
    }
}
