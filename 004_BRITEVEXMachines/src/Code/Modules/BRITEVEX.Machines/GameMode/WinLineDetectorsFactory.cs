/*
 * Chooses the payline detector from the win-lines direction read from config at construction. Each
 * direction maps to a constructor lambda, so every CreateDetector call returns a fresh detector.
 * Only LeftToRight is registered; any other direction throws NotSupportedException when a detector
 * is requested, not when the factory is built.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.GameMode
{
    public class WinLineDetectorsFactory
    {
        private readonly SpinGenerationConfig.WinLinesDirection _winLinesDirection;
        private readonly Dictionary<SpinGenerationConfig.WinLinesDirection, Func<IWinLineDetector>> _detectors =
            new Dictionary<SpinGenerationConfig.WinLinesDirection, Func<IWinLineDetector>>
            {
                {SpinGenerationConfig.WinLinesDirection.LeftToRight, () => new LeftToRightWinLineDetector()}
            };

        public WinLineDetectorsFactory(GameModeConfigProvider cfgProvider)
        {
            _winLinesDirection = cfgProvider.SpinGenerationConfig.winLinesDirection;
        }

        public IWinLineDetector CreateDetector()
        {
            Func<IWinLineDetector> detector;
            if (_detectors.TryGetValue(_winLinesDirection, out detector))
            {
                return detector();
            }
            throw new NotSupportedException($"Direction {_winLinesDirection} is not supported!");
        }
    }
}
