/*
 * Declares a named customizer that updates settings on a list of game icon view models, given
 * featured machine ids, a linked jackpot helper, the arena room and the navigation type.
 */
using System.Collections.Generic;
using BRITEVEX.Arena.Arena.LinkedJackpot.Helpers;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Arena.Arena.GameIconAssistant.GameIconBuilders
{
    public interface IGameIconCustomizer
    {
        string FeatureName { get; set; }
        
        void UpdateGameIconSettings(int[] featureMachineIds, List<GameIconViewModel> gameModelList, ILinkedJackpotHelper linkedJackpotHelper, ArenaRoom arenaRoom, ArenaNavigationType arenaNavigationType);
    }
}
