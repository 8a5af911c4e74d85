using System.Collections.Generic;
using Game335;
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
	internal class FastCashIconRenderObjectComponent : IconRenderObjectComponent
	{
		private readonly Game _game;

		public FastCashIconRenderObjectComponent(Game game) : base(game)
		{
			_game = game;
		}

		protected override IconsSceneObject CreateIconSceneObject()
		{
			return new IconsSceneObject(_game, null)
			{
				IconDrawOrderComparer = new CompositeComparer<IconsInfo>(new FastCashIconsComparer(), new DrawIconsTogetherComparer())
			};
		}
	}

	internal class FastCashIconsComparer : IComparer<IconsInfo>
	{
		private const int ScatterIndex = 1;

		private static readonly int[] PriorityVisibilityIcons = {0, 1, 2, 13};

		public int Compare(IconsInfo a, IconsInfo b)
		{
			// Check whether each icon has drawing priority:
			bool apr = FastCashCommon.DoArrayContainsSymbolWithIndex(PriorityVisibilityIcons, a.Id);
			bool bpr = FastCashCommon.DoArrayContainsSymbolWithIndex(PriorityVisibilityIcons, b.Id);

			// Priority icons that are not above the reels are drawn over the others:
			bool ato = apr && a.Position.Y >= 0;
			bool bto = bpr && b.Position.Y >= 0;

			// Scatters are drawn over everything else and ordered among themselves by horizontal position:
			if (a.Id == ScatterIndex && b.Id == ScatterIndex)
			{
				int val = a.Position.X.CompareTo(b.Position.X);
				return val;
			}
			if (a.Id == ScatterIndex)
			{
				return 1;
			}

			if (b.Id == ScatterIndex)
			{
				return -1;
			}

			// If they are from the same group, then use the position to determine which displays over the other:
			if (ato == bto)
			{
				int val = a.Position.X.CompareTo(b.Position.X);

				if (val == 0)
				{
					val = -a.Position.Y.CompareTo(b.Position.Y);
				}

				return val;
			}
			return ato ? 1 : -1;
		}
	}
}
