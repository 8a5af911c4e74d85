/*
 * Bundles one picker minigame by id: its view holder, data builder and action source, a flag for
 * reanalyzing features, and a delta win calculator.
 */
using System;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts
{
    public interface IPickerMinigameSet
    {
        int MinigameId { get; }

        IPickerMinigameViewHolder ViewHolder { get; }

        IPickerMinigameDataBuilder DataBuilder { get; }

        IPickerMinigameActionSource ActionSource { get; }

        /// <summary>
        /// Curried: given an int and a spin response, returns a function mapping a minigame win
        /// response to a double.
        /// </summary>
        Func<int, SpinResponseEx, Func<SpinMiniGameWinResponse, double>> DeltaCalculatorWinSource { get; }

        bool ShouldReanalyzeFeatures { get; }

        void Initialize(IPickerMinigameInitializeContext context);
    }
}
