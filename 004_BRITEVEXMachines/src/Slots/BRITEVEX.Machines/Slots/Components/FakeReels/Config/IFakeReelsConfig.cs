/*
 * Bundles fake reel configuration. A single Initialize call takes game config, slot params, the
 * start-game response, a Random, a promotion provider and the bet range. Afterwards the getters
 * expose the reel and rule config providers, the chain and reel set builders, the icon enumerator
 * provider and the mode selector.
 */
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.IconEnumeratorProviders;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.Machines.Networking.Model;
using System;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config
{
    public interface IFakeReelsConfig
    {
        void Initialize(IGameConfig gameConfig, SlotParams slotParams, StartGameResponseEx startResponse, Random random, IPromotionEnabledProvider promotionEnabledProvider, IBetRange betRange);

        IBetRange BetRange { get; }

        IReelsConfigProvider ReelsConfigProvider { get; }

        IRulesConfigProvider RulesConfigProvider { get; }

        IRulesChainBuilder RulesChainBuilder { get; }

        IFakeReelSetBuilder ReelSetBuilder { get; }

        /// <summary>
        /// ReelsModeType is a flag set, so this can report Regular, FreeSpin or both (value 3).
        /// </summary>
        ReelsModeType AvailableReelsMode { get; }

        IIconEnumeratorProvider IconEnumeratorProvider { get; }

        FakeReelModeTypeSelector FakeReelModeTypeSelector { get; }

        SlotParams SlotParams { get; }
    }
}
