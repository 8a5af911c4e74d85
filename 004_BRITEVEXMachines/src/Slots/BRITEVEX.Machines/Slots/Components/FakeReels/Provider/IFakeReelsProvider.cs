/*
 * Drives fake reels through a game: applying the start response, setting and reading initial and
 * spun reels, running init rules, and correcting or swapping reels around spins and responses.
 * Before and After hooks come in pairs for spin and for response, each taking the current and
 * previous SpinResponseEx. RulesModeType selects the rule set for the correction and swap calls.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Provider
{
    public interface IFakeReelsProvider
    {
        IRuleData RulesData { get; }

        ReelsModelUnit ReelSet { get; }

        void ApplyStartGameResponse();

        /// <summary>
        /// The reels argument defaults to null, so the method can be called with none.
        /// </summary>
        void SetEnumeratorInitialReels(List<List<int>> reels = null);

        void ApplyInitRules();

        void ChangeFakeReelsToActual(SpinResponseEx current, SpinResponseEx previous, RulesModeType rulesMode);

        void RestoreFakeReelsAction();

        void BeforeCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous);

        void AfterCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous);

        void BeforeCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous);

        void AfterCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous);

        void CorrectFakeReels(RulesModeType rulesMode);

        void SetFakeReels(ReelsAndSpinModeType mode);

        void SetFakeReelsWithCheck(ReelsAndSpinModeType mode);

        /// <summary>
        /// Unlike SetFakeReels, takes an explicit IFakeReelSet as the source.
        /// </summary>
        void SetFakeReelsWithSource(IFakeReelSet source, ReelsAndSpinModeType mode);

        List<List<int>> GetInitialReels();
        
        List<List<int>> GetSpinedReels();

    }
}
