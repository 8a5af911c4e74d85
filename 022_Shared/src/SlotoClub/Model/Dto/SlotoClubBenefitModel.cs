/*
 * Wraps a game model as a SlotoClub benefit icon. It exposes the game's id, icon, progress,
 * jackpot and coming-soon data, along with an unlock flag, a derived background URL and a click
 * event that carries the game id.
 */
using System;
using RemoteResources;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Jackpot.API.Model;

namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubBenefitModel
    {
        private const string ClubBgUrlPostfix = "Default_club_arena_bg";
        private const string ClubJackpotBgUrlPostfix = "club_arena_linked_jp_bg";

        private readonly GameModel _gameModel;

        /// <summary>
        /// Compares by reference with the shared Empty instance. Empty's game model is unset, so
        /// the game-backed properties have nothing to read on it.
        /// </summary>
        public bool IsEmpty => this == Empty;

        public int Id => _gameModel.GameId;

        public bool IsUnlock { get; }

        public string LogoUrl => _gameModel.GameIconUrl;

        public ProgressState ProgressState => _gameModel.ProgressState;

        public float Progress => _gameModel.Progress;

        public bool IsGameManiaEnabled => _gameModel.IsGameManiaEnabled;

        public bool IsJackpot => _gameModel.IsJackpot;

        public bool IsCashLink => _gameModel.JackpotKind == JackpotKind.CashLink;

        public bool IsComingSoon => _gameModel.IsComingSoon;

        public double PrizePool => _gameModel.PrizePool;

        public string LogoUrlBg
        {
            get
            {
                var urlPostfix = IsJackpot ? ClubJackpotBgUrlPostfix : ClubBgUrlPostfix;
                // Replaces each occurrence of the id's decimal text in the icon URL. For example,
                // id 42 and ".../42.png" give ".../Default_club_arena_bg.png", or the
                // linked-jackpot postfix for jackpot games.
                return _gameModel.GameIconUrl.Replace(Id.ToString(), urlPostfix);
            }
        }

        /// <summary>
        /// Starts with a no-op handler so OnClick can invoke it without a null check.
        /// </summary>
        public event Action<int> ClickBenefitIcon = a => {};

        private SlotoClubBenefitModel()
        {
        }

        public SlotoClubBenefitModel(GameModel gameModel, bool isUnlock)
        {
            _gameModel = gameModel;
            IsUnlock = isUnlock;
        }

        public void OnClick()
        {
            ClickBenefitIcon(Id);
        }

        public static readonly SlotoClubBenefitModel Empty = new SlotoClubBenefitModel();
    }
}
