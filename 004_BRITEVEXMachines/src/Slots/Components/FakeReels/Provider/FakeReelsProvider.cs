/*
 * Holds a template reel set for each available reels mode and spin mode, plus a working
 * ReelsModelUnit whose reels are fed to the icon enumerator. Switching mode copies the matching
 * template into ReelSet and pushes its reels to the enumerator. CorrectFakeReels runs the
 * configured rules chain over ReelSet.Model and pushes the reels again only when a chain was
 * built. Rules read their inputs from RulesData, a shared key-value store that
 * ApplyStartGameResponse and the Before hooks fill under keys such as CurrentResponse and
 * SlotParams, and that AfterCorrectReelOnSpin empties.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Utils;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Provider
{
    public class ReelsModelUnit
    {
        public IFakeReelSet Model;
        public ReelsModeType ReelsMode;
        public int SpinMode;

        /// <summary>
        /// Returns null for a null source; otherwise the new unit holds source.Model.Copy() and the
        /// same modes, so Model must not be null.
        /// </summary>
        public static ReelsModelUnit Copy(ReelsModelUnit source)
        {
            ReelsModelUnit result = null;
            if (source != null)
            {
                result = new ReelsModelUnit
                {
                    Model = source.Model.Copy(),
                    ReelsMode = source.ReelsMode,
                    SpinMode = source.SpinMode
                };
            }
            return result;
        }
    }

    public class FakeReelsProvider : IFakeReelsProvider
    {
        #region Fields
        /// <summary>
        /// Templates keyed by reels mode and spin mode, built once in the constructor; switching
        /// modes copies from here.
        /// </summary>
        protected Dictionary<ReelsAndSpinModeType, IFakeReelSet> ReelSetModels;
        private readonly IFakeReelsConfig _config;
        private readonly StartGameResponseEx _startGameResponse;
        private readonly IIconEnumerator _iconEnumerator;
        #endregion
        #region IResolverRulesDataProvider
        /// <summary>
        /// Passed as Data in every rules chain source, so params builders read these values;
        /// entries stay until they are overwritten or cleared.
        /// </summary>
        public IRuleData RulesData { get; }
        #endregion
        #region FakeReelsController
        /// <summary>
        /// Working reel set; it is null until the first SetFakeReels call whose reels mode is in
        /// AvailableReelsMode.
        /// </summary>
        public ReelsModelUnit ReelSet { get; private set; }
        #endregion
        #region Constructors
        public FakeReelsProvider(IIconEnumerator iconEnumerator,
            IFakeReelsConfig config,
            StartGameResponseEx startGameResponse)
        {
            _config = config;
            _startGameResponse = startGameResponse;
            _iconEnumerator = iconEnumerator;
            RulesData = new RuleData();
            InitReelsModel();
        }
        #endregion
        public void ApplyStartGameResponse()
        {
            RulesData.SetDataValue("SlotParams", _config.SlotParams);
            RulesData.SetDataValue("CurrentResponse", _startGameResponse);
        }
        /// <summary>
        /// With no reels given, uses the start view from config. It then selects the Init mode from
        /// the start response, passed as both current and previous, and installs that reel set.
        /// </summary>
        public void SetEnumeratorInitialReels(List<List<int>> reels = null)
        {
            if (reels == null)
            {
                reels = GetInitialReels();
            }
            _iconEnumerator.SetInitialReels(reels);
            var reelAndSpinMode = _config.FakeReelModeTypeSelector.GetReelAndSpinModeId(
                _startGameResponse,
                _startGameResponse,
                RulesModeType.Init);
            SetFakeReels(reelAndSpinMode);
        }

        /// <summary>
        /// Runs Init rules on each template itself rather than on ReelSet, so later copies reflect
        /// any changes the rules made.
        /// </summary>
        public virtual void ApplyInitRules()
        {
            foreach (var key in ReelSetModels.Keys)
            {
                ReelSetModels.TryGetValue(key, out var model);
                ApplyRules(CreateRulesSource(model, RulesData), key.ReelsModeType, RulesModeType.Init);
            }
        }
        
        /// <summary>
        /// Switches only when the selected mode differs from ReelSet's, so rule changes on the
        /// current copy survive a spin in the same mode.
        /// </summary>
        public void ChangeFakeReelsToActual(SpinResponseEx current, SpinResponseEx previous, RulesModeType rulesMode)
        {
            var reelAndSpinMode = _config.FakeReelModeTypeSelector.GetReelAndSpinModeId(
                current,
                previous,
                rulesMode);
            SetFakeReelsWithCheck(reelAndSpinMode);
        }
        /// <summary>
        /// Copies the template for ReelSet's own mode again, dropping any changes rules made to the
        /// working copy; ReelSet must already be set.
        /// </summary>
        public void RestoreFakeReelsAction()
        {
            var reelAndSpinMode = new ReelsAndSpinModeType(ReelSet.ReelsMode, ReelSet.SpinMode);
            SetFakeReels(reelAndSpinMode);
        }
        public void BeforeCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous)
        {
            RulesData.SetDataValue("SlotParams", _config.SlotParams);
            RulesData.SetDataValue("PreviousResponse", previous);
            RulesData.SetDataValue("CurrentResponse", current);
            RulesData.SetDataValue("BetRangeId", _config.BetRange.CurrentBetRangeId);
        }

        public void AfterCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous)
        {
        }
        public void BeforeCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous)
        {
            RulesData.SetDataValue("BetRangeId", _config.BetRange.CurrentBetRangeId);
        }
        /// <summary>
        /// Empties RulesData, so the Before hooks must load the values again before the next
        /// correction.
        /// </summary>
        public void AfterCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous)
        {
            RulesData.Clear();
        }
        /// <summary>
        /// The enumerator gets the reels again only if a chain was built and processed; with no
        /// rules for the mode, it keeps its current reels.
        /// </summary>
        public void CorrectFakeReels(RulesModeType rulesMode)
        {
            if (ApplyRules(CreateRulesSource(ReelSet.Model, RulesData), ReelSet.ReelsMode, rulesMode))
            {
                SetEnumeratorSpinnedReels(ReelSet.Model);
            }
        }
        public void SetFakeReels(ReelsAndSpinModeType mode)
        {
            var source = GetFakeReelSetByType(mode);
            SetFakeReelsWithSource(source, mode);
        }
        public void SetFakeReelsWithCheck(ReelsAndSpinModeType mode)
        {
            if (ReelSet == null || ReelSet.ReelsMode != mode.ReelsModeType || ReelSet.SpinMode != mode.SpinMode)
            {
                SetFakeReels(mode);
            }
        }
        public void SetFakeReelsWithSource(IFakeReelSet source, ReelsAndSpinModeType mode)
        {
            // A mode whose reels type is not in AvailableReelsMode leaves ReelSet and the
            // enumerator unchanged.
            if (!_config.AvailableReelsMode.HasFlag(mode.ReelsModeType)) return;
            ReelSet = new ReelsModelUnit
            {
                Model = source.Copy(),
                ReelsMode = mode.ReelsModeType,
                SpinMode = mode.SpinMode
            };
            SetEnumeratorSpinnedReels(ReelSet.Model);
        }
        #region Implementation
        public List<List<int>> GetInitialReels()
        {
            return _config.ReelsConfigProvider.GetStartViewReelsSource();
        }
        public List<List<int>> GetSpinedReels()
        {
            return ReelSet.Model.ToList();
        }
        private void InitReelsModel()
        {
            // The bit count of available modes is only a starting capacity; each reels mode can
            // add several spin modes.
            ReelSetModels = new Dictionary<ReelsAndSpinModeType, IFakeReelSet>(GetAvailableReelsModeCount());
            AddReelSetModelByModeType(ReelsModeType.Regular);
            AddReelSetModelByModeType(ReelsModeType.FreeSpin);
        }
        private int GetAvailableReelsModeCount()
        {
            return MathHelper.BitsCount((uint) _config.AvailableReelsMode);
        }
        private void AddReelSetModelByModeType(ReelsModeType reelModeType)
        {
            // Adds one built template per spin mode that the config lists for this reels mode; Add
            // throws if a key repeats.
            if (_config.AvailableReelsMode.HasFlag(reelModeType))
            {
                var modes = _config.ReelsConfigProvider.GetSpinModesFromConfig(reelModeType);
                foreach (var mode in modes)
                {
                    var result = new ReelsAndSpinModeType(reelModeType, mode);
                    ReelSetModels.Add(result, _config.ReelSetBuilder.Build(
                        _config.ReelsConfigProvider.GetReelSetSource(result)));
                }
            }
        }

        private void SetEnumeratorSpinnedReels(IFakeReelSet model)
        {
            _iconEnumerator.SetSpinedReels(model.ToList());
        }
        private bool ApplyRules(RulesChainSource<IFakeReelSet> source, ReelsModeType reelsMode, RulesModeType rulesMode)
        {
            var result = false;
            if (source.Model != null)
            {
                var rulesCollection = _config.RulesConfigProvider.GetRulesByRulesModeTypeForReelsModeType(rulesMode, reelsMode);
                result = CreateAndExecuteChain(source, rulesCollection);
            }
            return result;
        }
        private static RulesChainSource<IFakeReelSet> CreateRulesSource(IFakeReelSet model, IRuleData data)
        {
            return new RulesChainSource<IFakeReelSet>
            {
                Model = model,
                Data = data
            };
        }
        private IFakeReelSet GetFakeReelSetByType(ReelsAndSpinModeType mode)
        {
            // A missing non-Regular mode falls back to the default Regular set; a missing Regular
            // mode yields null.
            ReelSetModels.TryGetValue(mode, out var model);
            if (model == null && mode.ReelsModeType != ReelsModeType.Regular)
            {
                model = ReelSetModels[ReelsAndSpinModeType.DefaultRegularType];
            }
            return model;
        }
        private IRulesChain<IFakeReelSet> CreateChain(
            RulesChainSource<IFakeReelSet> source,
            Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>> collection)
        {
            IRulesChain<IFakeReelSet> result = null;
            // Null or empty rules give no chain, which CreateAndExecuteChain reports as false.
            if (collection != null && collection.Count > 0)
            {
                result = _config.RulesChainBuilder.Build(source);
                foreach (var pair in collection)
                {
                    var rulesChainHandler = pair.Key;
                    // Each handler gets the params builders named by its string collection, as
                    // resolved by the rules config.
                    var builders = _config.RulesConfigProvider.GetRuleParamsBuilders(pair.Value);
                    var handlerUnit =
                        new ChainHandlerUnit<IFakeReelSet>(rulesChainHandler, builders);
                    result.Add(handlerUnit);
                }
            }
            return result;
        }
        private bool CreateAndExecuteChain(
            RulesChainSource<IFakeReelSet> source,
            Dictionary<IRulesChainHandler<IFakeReelSet>, IReadOnlyCollection<string>> rulesCollection)
        {
            var result = false;
            var chain = CreateChain(source, rulesCollection);
            if (chain != null)
            {
                chain.Process();
                result = true;
            }
            return result;
        }

        #endregion
    }
}
