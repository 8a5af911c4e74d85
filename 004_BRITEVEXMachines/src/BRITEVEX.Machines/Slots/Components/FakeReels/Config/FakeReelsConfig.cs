/*
 * Holds the fake-reels collaborators and connects them to one shared ConfigDataSource that is
 * built when Initialize runs. The constructor takes the reel and rule config providers, the reel
 * set builder, the rules chain builder and the allowed reel modes. Initialize packs the game
 * config, slot params, start response, random source, promotion provider and bet range into a
 * ConfigDataSource, together with those modes. It then passes that data source to the reel config
 * provider, the rule config provider, the optional icon enumerator provider and the mode selector,
 * in that order. After that, the read-only properties return these same instances to consumers.
 */
using System;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.IconEnumeratorProviders;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config
{
    public class FakeReelsConfig : IFakeReelsConfig
    {
        private readonly AbstractReelsConfigProvider _reelsConfigProvider;
        private readonly AbstractRulesConfigProvider _rulesConfigProvider;
        private readonly AbstractReelSetBuilder _reelSetBuilder;
        private readonly IRulesChainBuilder _rulesChainBuilder;
        private readonly ReelsModeType _availableReelsTypes;
        private SlotParams _slotParams;
        private IBetRange _betRange;
        /// <summary>
        /// Optional and left null when not supplied, so IconEnumeratorProvider can return null and
        /// Initialize skips it.
        /// </summary>
        private readonly IIconEnumeratorProvider _iconEnumeratorProvider;
        private readonly FakeReelModeTypeSelector _fakeReelModeTypeSelector;
        public FakeReelsConfig(AbstractReelsConfigProvider reelConfigProvider, AbstractRulesConfigProvider rulesConfigProvider, AbstractReelSetBuilder reelSetBuilder,
                               IRulesChainBuilder ruleChainBuilder, ReelsModeType availableReelsTypes, IIconEnumeratorProvider iconEnumeratorProvider = null,
                               FakeReelModeTypeSelector fakeReelModeTypeSelector = null)
        {
            _reelsConfigProvider = reelConfigProvider;
            _rulesConfigProvider = rulesConfigProvider;
            _reelSetBuilder = reelSetBuilder;
            _rulesChainBuilder = ruleChainBuilder;
            _availableReelsTypes = availableReelsTypes;
            _iconEnumeratorProvider = iconEnumeratorProvider;
            // This field is never null after construction: when no selector is passed, the default
            // one takes the free-spin mode id from the response's FreeSpinModeId and gives every
            // regular spin the id -1.
            _fakeReelModeTypeSelector = fakeReelModeTypeSelector ?? new FakeReelModeTypeSelector(FakeReelModeTypeSelector.ByFreeSpinModeId, FakeReelModeTypeSelector.EmptyModifier);
        }

        /// <summary>
        /// Call this before reading SlotParams or BetRange, which return null until then. It is
        /// virtual, so a subclass can extend the setup. Each call builds a new ConfigDataSource and
        /// hands it to every collaborator listed here.
        /// </summary>
        public virtual void Initialize(IGameConfig gameConfig, SlotParams slotParams, StartGameResponseEx startResponse, Random random, IPromotionEnabledProvider promotionEnabledProvider, IBetRange betRange)
        {
            var configDataSource = new ConfigDataSource
                                   {
                                       GameConfig = gameConfig,
                                       SlotParams = slotParams,
                                       StartGameResponse = startResponse,
                                       Random = random,
                                       AvailableReelsMode = _availableReelsTypes,
                                       PromotionEnabledProvider = promotionEnabledProvider,
                                       BetRange = betRange
                                   };
            // The reel config provider is initialized first because the rules provider and the
            // icon enumerator provider below receive it as an argument.
            _reelsConfigProvider.Initialize(configDataSource);
            _rulesConfigProvider.Initialize(_reelsConfigProvider, configDataSource);
            if (_iconEnumeratorProvider != null)
            {
                _iconEnumeratorProvider.Initialize(_reelsConfigProvider, configDataSource);
            }
            // Stored here so the SlotParams and BetRange properties can return them.
            _slotParams = slotParams;
            _betRange = betRange;
            _fakeReelModeTypeSelector.Initialize(configDataSource);
        }

        public IBetRange BetRange
        {
            get { return _betRange; }
        }

        public IReelsConfigProvider ReelsConfigProvider
        {
            get { return _reelsConfigProvider; }
        }

        public IRulesConfigProvider RulesConfigProvider
        {
            get { return _rulesConfigProvider; }
        }

        public IRulesChainBuilder RulesChainBuilder
        {
            get { return _rulesChainBuilder; }
        }

        /// <summary>
        /// Exposes the abstract builder given to the constructor through its IFakeReelSetBuilder
        /// interface.
        /// </summary>
        public IFakeReelSetBuilder ReelSetBuilder
        {
            get { return _reelSetBuilder; }
        }

        public ReelsModeType AvailableReelsMode
        {
            get { return _availableReelsTypes; }
        }
        public IIconEnumeratorProvider IconEnumeratorProvider
        {
            get { return _iconEnumeratorProvider; }
        }

        public FakeReelModeTypeSelector FakeReelModeTypeSelector
        {
            get { return _fakeReelModeTypeSelector; }
        }

        public SlotParams SlotParams
        {
            get { return _slotParams; }
        }
    }
}
