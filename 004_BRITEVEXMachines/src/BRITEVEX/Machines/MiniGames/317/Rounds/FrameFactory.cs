/*
 * Builds the game's rounds in a fixed order (windows, broom, potion) through the engine and
 * remembers which one was built last. CreateNextAsync advances that position and returns null once
 * the last round has been built.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Rounds
{
    internal class FrameFactory
    {
        private readonly List<Func<FrameRound>> _funcs;
        
        public int Index { get; private set; }

        public FrameFactory()
        {
            _funcs = new List<Func<FrameRound>>()
            {
                () => new WindowsRound(),
                () => new BroomRound(),
                () => new PotionRound()
            };
        }

        public async Task<FrameRound> CreateFrameAsync(int index, IEvteroEngine engine)
        {
            Index = index;
            return await engine.BuildSceneAsync(_funcs[index]);
        }

        public async Task<FrameRound> CreateNextAsync(IEvteroEngine engine)
        {
            // After CreateFrameAsync(0), successive calls build rounds 1 and 2 and then return
            // null. An index outside 0–2 passed to CreateFrameAsync throws from the list indexer.
            return IsCompleted ? null : await CreateFrameAsync(++Index, engine);
        }

        private bool IsCompleted => Index == _funcs.Count - 1;
    }
}
