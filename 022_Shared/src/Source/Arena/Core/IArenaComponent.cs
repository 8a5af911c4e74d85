using System;
using System.Threading;
using Evtero.Scene.V3;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Common;

namespace BRITEVEX.Contracts.Arena
{
    public interface IArenaComponent : IControllerComponent
    {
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
        // names the in-game Tournamania controller uses
        Tournomania = Tournamania,
        TournomaniaInfo = TournamaniaInfoAvatars,
        CompletedTournaments = TournamaniaHistory,
        // the name BonusGameArtEngineComponent gives the lobby as it stands, where a machine goes back when its bonus game can't start
        UiStates = Default,
        // the name PersonalJackpotsComponent gives the lobby as it stands, where a machine goes back when its personal jackpot
        // context expired
        CheckStatej = Default,
        // the name PetBookComponent gives the lobby, where its back button returns
        ArenaLobby = Default,
        // names SlimArenaRedirector gives: no destination (the lobby itself), the social lift, and the basic and
        // classic games rooms (values chosen: no file of the sources gives them)
        None = Default,
        SocialLift = SocialLiftFromMachine,
        BasicGame = 10,
        ClassicGame = 11,
        // names ManualExitComponent gives: back from an adventure room's machine to its level on the adventure map, and the
        // social lift opened from the machine (each the member it pairs with)
        AdventureLevelPopup = AdventureMap,
        // the name TopPanelAdapter gives the same way back from an adventure room's machine: the adventure map
        Adventure = AdventureMap,
        SocialLiftPopup = SocialLiftFromMachine,
        // the name EndBonusCompositeResponseEventHandler gives the lobby (back there when a bonus game ends without an answer)
        Lobby = Default,
        // the name CollectionsComponent gives the lobby (all its games) it goes back to on the collections' critical error
        LobbyAllGames = Default,
        // the name PickerMinigameSetComponent gives the lobby's machines (back there when a pick has no answer, the game
        // being played on another device): the lobby as it stands
        Reels = Default,
        // the name CalendarComponent gives the lobby (its machine card) it goes back to when the calendar fails
        Card = Default,
        // the name RouletteBonusComponent gives the lobby it goes back to when the roulette bonus asks for it
        LobbyFromGame = Default,
        // the name BonusComponent gives the lobby as it stands (back there from a bonus game the machine can't go on with)
        NoChange = Default
    }

    public enum ArenaNavigationType
    {
        SingleRoom,
        MultiRoom,
        // the name SlotoClubLinkedJackpotController gives the one-room lobby
        OneRoom = SingleRoom,
        // the names the arena model builders give the paged lobby map and the one-screen lobby
        Map = MultiRoom,
        OneScreen = SingleRoom,
        // the name TrillionaireFeatureIconCustomizer gives the paged lobby that scrolls sideways
        Horizontally = MultiRoom
    }

    public enum ArenaRoom
    {
        Default,
        Classic,
        Favorites,
        // the names ArenaGamesController gives the main room (all games) and the classic room
        All = Default,
        SlotClassic = Classic,
        // FaceliftArenaPanel's name for the classic room
        ClassicArena = Classic,
        // ArenaModelBuilderFactory's name for the main room
        Main = Default,
        // GetFavoriteGamesExtender's name for the main room (the slots lobby)
        SlotsLobby = Default,
        // SlotCompositeRootController's name for the main room (the lobby of all games)
        MegaRoom = Default,
        // FaceliftArenaController's names for its rooms
        DefaultArena = Default,
        ClassicSlotRoom = Classic,
        FavoritesRoom = Favorites
    }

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
        // SlimArenaController's names: the lowest canvas (drawn first, where the full arena has its panel), which its
        // touch hook covers, and the top panel's canvas
        Background = ArenaPanel,
        TopUi = TopPanel
    }

    public interface ICanvasProvider
    {
        ContainerNode GetCanvas(CanvasType type);
    }
}
