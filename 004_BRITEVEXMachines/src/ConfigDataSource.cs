/*
 * Bundles game config, slot parameters, the start-game response, a shared Random, the available
 * reels modes, promotion provider and bet range; providers receive it through their Initialize
 * methods.
 */
using System;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    public class ConfigDataSource
    {
        public IGameConfig GameConfig;
        public SlotParams SlotParams;
        public StartGameResponseEx StartGameResponse;
        public Random Random;
        /// <summary>
        /// Treated as flags: HasFlag checks whether free-spin reels are available.
        /// </summary>
        public ReelsModeType AvailableReelsMode;
        public IPromotionEnabledProvider PromotionEnabledProvider;
        public IBetRange BetRange;
    }
}
