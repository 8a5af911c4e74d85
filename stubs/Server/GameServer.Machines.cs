// Stand-in for the game's servers: each machine's rows, reels and special symbols as the client's SlotFactory gives
// that machine's SlotParams (wild, scatter and bonus icons; scatter 1 and bonus 0 where SlotParams leaves them out).
// A machine not listed is 3 rows of 5 reels with wild 2. The server's strips and views take the machine's own shape.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public class MachineParams
        {
            public readonly int Rows;
            public readonly int Reels;
            public readonly int[] Wilds;
            public readonly int[] Scatters;
            public readonly int[] Bonuses;

            public MachineParams(int rows, int reels, int[] wilds, int[] scatters = null, int[] bonuses = null)
            {
                Rows = rows;
                Reels = reels;
                Wilds = wilds;
                Scatters = scatters ?? new[] { 1 };
                Bonuses = bonuses ?? new[] { 0 };
            }

            // The scatter the strips carry: its first scatter icon that is not also a bonus icon (else its first).
            public int Scatter => Scatters.Where(s => !Bonuses.Contains(s)).Concat(Scatters).DefaultIfEmpty(-1).First();

            // The bonus symbol the strips carry (-1: the machine has none apart from its scatter).
            public int Bonus => Bonuses.Where(b => b != Scatter).DefaultIfEmpty(-1).First();

            // The paying symbols: the first SymbolsCount ids that are none of the machine's wilds, scatters and bonus icons.
            public int[] Symbols => Enumerable.Range(0, int.MaxValue).Where(s => !Wilds.Contains(s) && !Scatters.Contains(s) && !Bonuses.Contains(s)).Take(SymbolsCount).ToArray();
        }

        private static readonly MachineParams DefaultMachine = new MachineParams(3, 5, new[] { 2 });

        private static readonly Dictionary<int, MachineParams> MachineTable = new Dictionary<int, MachineParams>
        {
            [48] = new MachineParams(3, 5, new int[0]),
            [49] = new MachineParams(3, 5, new[] { 3 }),
            [263] = new MachineParams(3, 5, new[] { 2 }, new[] { 5 }),
            [269] = new MachineParams(3, 5, new[] { 2 }, new[] { 1, 3 }),
            [278] = new MachineParams(4, 5, new[] { 2 }),
            [284] = new MachineParams(3, 5, new[] { 2, 12 }),
            [288] = new MachineParams(4, 5, new[] { 2, 14, 15 }, new[] { 1, 16 }),
            [289] = new MachineParams(4, 5, new[] { 2, 14, 15, 16, 17 }),
            [290] = new MachineParams(4, 5, new[] { 2, 13, 17, 14, 18, 15, 19, 16, 20 }),
            [292] = new MachineParams(3, 5, new int[0]),
            [299] = new MachineParams(3, 5, new[] { 2, 13 }),
            [300] = new MachineParams(3, 5, new[] { 2, 12 }),
            [304] = new MachineParams(4, 5, new[] { 2, 13 }, new[] { 0 }),
            [305] = new MachineParams(4, 5, new[] { 2 }),
            [306] = new MachineParams(4, 5, new[] { 2 }, new[] { 1, 13 }),
            [307] = new MachineParams(4, 5, new[] { 2, 13, 14, 15, 16 }),
            [308] = new MachineParams(3, 5, new[] { 2, 17 }, new[] { 0 }),
            [309] = new MachineParams(3, 5, new[] { 2, 15, 16, 17, 18 }),
            [310] = new MachineParams(3, 5, new[] { 2, 3, 4, 14, 15, 16 }),
            [311] = new MachineParams(4, 5, new[] { 2 }, new[] { 1, 13 }),
            [312] = new MachineParams(4, 6, new[] { 2, 13 }),
            [313] = new MachineParams(4, 5, new[] { 2, 13, 17, 14, 18, 15, 19, 16, 20, 29, 30, 31, 32 }),
            [314] = new MachineParams(4, 5, new[] { 2, 3, 14, 15, 16, 17 }, new[] { 1, 13 }),
            [315] = new MachineParams(3, 5, new[] { 2, 3, 4, 5, 6, 7, 8, 21 }),
            [316] = new MachineParams(5, 5, new[] { 2, 14 }),
            [317] = new MachineParams(3, 5, new[] { 2, 13 }, new[] { 1, 3 }),
            [318] = new MachineParams(3, 5, new[] { 2 }, new[] { 1, 11 }),
            [319] = new MachineParams(4, 5, new[] { 2 }),
            [320] = new MachineParams(4, 5, new[] { 2, 17 }, new[] { 0, 1, 28, 29 }),
            [321] = new MachineParams(3, 5, new[] { 2, 11, 12, 13, 14, 15, 16, 17, 18, 23 }),
            [322] = new MachineParams(4, 5, new[] { 2, 3, 13, 14 }, new[] { 0 }),
            [323] = new MachineParams(4, 5, new[] { 2, 13 }),
            [324] = new MachineParams(3, 5, new[] { 2, 16 }, new[] { 1, 17 }),
            [325] = new MachineParams(3, 5, new[] { 0, 2 }, null, new int[0]),
            [326] = new MachineParams(4, 5, new[] { 2, 12, 13, 14, 15 }),
            [327] = new MachineParams(4, 5, new[] { 2, 25 }),
            [328] = new MachineParams(3, 5, new[] { 2, 15, 16, 17, 18, 19, 20, 21, 22 }),
            [330] = new MachineParams(3, 5, new[] { 2 }.Concat(Enumerable.Range(12, 10)).ToArray()),
            [331] = new MachineParams(3, 5, new[] { 2, 12 }),
            [332] = new MachineParams(4, 5, new[] { 2, 13, 14, 15, 16, 17, 18 }, null, new[] { 0, 20, 21 }),
            [334] = new MachineParams(3, 5, new[] { 2, 12 }),
            [335] = new MachineParams(4, 5, new[] { 0, 2, 13 }),
            [336] = new MachineParams(3, 5, new[] { 2, 14 }),
            [337] = new MachineParams(4, 5, new[] { 2, 12 }),
            [338] = new MachineParams(7, 6, new[] { 2 }, new[] { 1, 14 }),
            [339] = new MachineParams(3, 5, new[] { 2, 13 }, new[] { 0, 1, 14, 15 }),
            [340] = new MachineParams(4, 6, new[] { 2, 14, 15 }, new[] { 1, 16 }),
            [341] = new MachineParams(3, 3, new[] { 11, 12, 13, 14, 15, 16 }, new[] { 1, 10 })
        };

        public static MachineParams ParamsOf(int gameId)
        {
            return MachineTable.TryGetValue(gameId, out var machine) ? machine : DefaultMachine;
        }
    }
}
