/*
 * Holds everything one picker mini-game needs: its id, view holder, data builder, action source, a
 * win-delta calculator and a flag for reanalysing features. All of these are fixed at
 * construction. Initialize passes the context to the data builder first and then to the action
 * source.
 */
using System;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Balance;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet
{
    public class DefaultPickerMinigameSet : IPickerMinigameSet
    {
        public DefaultPickerMinigameSet(
            int minigameId, 
            IPickerMinigameViewHolder viewHolder, 
            IPickerMinigameDataBuilder dataBuilder, 
            IPickerMinigameActionSource actionSource,
            Func<int, SpinResponseEx, Func<SpinMiniGameWinResponse, double>> deltaCalculatorWinSource = null,
            bool shouldReanalyzeFeatures = false)
        {
            MinigameId = minigameId;
            ViewHolder = viewHolder;
            DataBuilder = dataBuilder;
            ActionSource = actionSource;
            // If no calculator is supplied, this falls back to ScatterWinSource.BetMultiplier, so
            // DeltaCalculatorWinSource is never null after construction.
            DeltaCalculatorWinSource = deltaCalculatorWinSource ?? new Func<int, SpinResponseEx, Func<SpinMiniGameWinResponse, double>>(ScatterWinSource.BetMultiplier);
            ShouldReanalyzeFeatures = shouldReanalyzeFeatures;
        }

        public int MinigameId { get; private set; }

        public IPickerMinigameViewHolder ViewHolder { get; private set; }

        public IPickerMinigameDataBuilder DataBuilder { get; private set; }

        public IPickerMinigameActionSource ActionSource { get; private set; }

        /// <summary>
        /// Given an int and the spin response, this returns a function that turns a mini-game win
        /// response into a double delta.
        /// </summary>
        public Func<int, SpinResponseEx, Func<SpinMiniGameWinResponse, double>> DeltaCalculatorWinSource { get; private set; }

        public bool ShouldReanalyzeFeatures { get; private set; }

        public void Initialize(IPickerMinigameInitializeContext context)
        {
            DataBuilder.Initialize(context);
            ActionSource.Initialize(context);
        }
    }
}
