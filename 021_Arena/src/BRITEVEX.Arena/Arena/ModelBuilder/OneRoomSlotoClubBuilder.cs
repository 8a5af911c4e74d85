/*
 * Adds club machine icons to the one-screen arena. This happens when the player is in the club and
 * has at least one machine benefit. These icons are built and recorded in the game lists before
 * the inherited one-screen build runs. Rebuilds come from OneRoomArenaModelBuilder, and the empty
 * ModifyModel override means the first separator is never replaced.
 */
using System.Linq;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using GameModel = BRITEVEX.Games.API.Model.GameModel;

namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    public class OneRoomSlotoClubArenaModelBuilder : OneRoomArenaModelBuilder
    {
        public OneRoomSlotoClubArenaModelBuilder(IGameIconViewModelBuilder gameIconViewModelBuilder, GameSession gameSession) : base(gameIconViewModelBuilder, gameSession)
        {
        }

        public override ArenaIconViewModel[,] BuildArenaModel(int gamesPerPage, ArenaRoom arenaRoom)
        {
            if (GameSession.SlotoClubModelRepository.InClub && GameSession.SlotoClubModelRepository.MachineBenefits.Length > 0)
            {
                var sloatoClubIconList = GameIconViewModelBuilder.BuildSlotoClubMachines(GetSlotoClubModels(), gamesPerPage, arenaRoom);
                // Club icons are recorded before base.BuildArenaModel records the ordinary games,
                // so they come first in the Games list.
                AddGamesToList(sloatoClubIconList);
            }

            return base.BuildArenaModel(gamesPerPage, arenaRoom);
        }

        /// <summary>
        /// Each benefit's machineId is looked up in the games repository, and benefits whose
        /// machine is not found are skipped. The positionId is written onto the returned game
        /// model. For example, benefits (A, 3), (B, 1) and a missing C give [B, A]. OrderBy is
        /// stable, so equal positions keep benefit order.
        /// </summary>
        private GameModel[] GetSlotoClubModels()
        {
            var benefitsArray = GameSession.SlotoClubModelRepository.MachineBenefits;
            var list = new System.Collections.Generic.List<GameModel>();

            foreach (var machineBenefit in benefitsArray)
            {
                var slotoclubGameModel = ((BRITEVEX.Games.API.Games.IGamesRepository)GameSession.Games).GetById(machineBenefit.machineId);
                if (slotoclubGameModel != null)
                {
                    slotoclubGameModel.SlotoClubPosition = machineBenefit.positionId;
                    list.Add(slotoclubGameModel);
                }
            }

            return list.OrderBy(i => i.SlotoClubPosition).ToArray();
        }

        /// <summary>
        /// The no-op keeps the inherited first-build path from hiding the first separator in this
        /// variant.
        /// </summary>
        protected override void ModifyModel(ArenaIconViewModel[,] model) { }
    }
}
