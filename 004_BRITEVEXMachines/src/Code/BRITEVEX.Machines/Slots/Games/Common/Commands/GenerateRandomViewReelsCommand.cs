/*
 * Builds a random grid of symbol ids as reelCount lists of lineCount entries. Each entry is picked
 * uniformly from the source array with the supplied Random, so a Random with the same seed gives
 * the same grid.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System;
using System.Collections.Generic;


namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class GenerateRandomViewReelsCommand : ICommandWithResult<List<List<int>>>
	{
		private readonly int _reelCount;
		private readonly int _lineCount;
		private readonly int[] _source;

		private readonly Random _random;

		public GenerateRandomViewReelsCommand(int reelCount, int lineCount, int[] source, Random random)
		{
			_reelCount = reelCount;
			_lineCount = lineCount;
			_source = source;
			_random = random;
		}

		public List<List<int>> Result { get; private set; }
		
		public void Execute()
		{
			Result = new List<List<int>>(_reelCount);

			for (var reel = 0; reel < _reelCount; reel++)
			{
				var buffer = new List<int>(_lineCount);

				for (var line = 0; line < _lineCount; line++)
				{
					// The upper bound of Random.Next is exclusive, so every index 0..Length-1 can
					// be drawn; an empty source makes the indexing throw.
					buffer.Add(_source[_random.Next(0, _source.Length)]);
				}

				Result.Add(buffer);
			}
		}
	}
}
