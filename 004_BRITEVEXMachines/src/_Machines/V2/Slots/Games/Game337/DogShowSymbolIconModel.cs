using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
	public class DogShowSymbolIconModel : MultiSymbolIconDividedModel
	{
		#region Fields
		
		private int _wildReelIcon;
		private readonly List<int[]> _replacingIconReels = new List<int[]>
		{
			new[] { 8, 10, 9, 11 },
			new[] { 9, 11, 8, 11 },
			new[] { 11, 10, 9, 8 },
			new[] { 10, 9, 8, 11 },
			new[] { 8, 9, 11, 10 },
		};

		#endregion

		#region Constructors

		public DogShowSymbolIconModel(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention, IList<ReelsEngine.Symbol> superSymbols, int iconIndex, string iconPattern, int reelsCount, params FastString[] animationNames) : base(iconsScene, soundsScene, 40, nameConvention, superSymbols, iconIndex, iconPattern, reelsCount, animationNames)
		{
		}

		#endregion

		#region Methods

		protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
		{
			// Hack to support base symbols to show transfom from reels.
			var index = MapIndex(reelIndex, iconIndex);
			return base.GetIconInternal(reelIndex, index, animated);
		}

		private int MapIndex(int reelIndex, int iconIndex)
		{
			// Hack to support base symbols to show transfom from reels.
			switch (iconIndex)
			{
				// Wild variation
				case 12:
					// Forget about wild iteration, if icon were repeated more than 0-3 times.
					if (_wildReelIcon == _replacingIconReels[reelIndex].Length)
					{
						_wildReelIcon = 0;
					}
					var result = _replacingIconReels[reelIndex][_wildReelIcon];
					_wildReelIcon++;
					return result;
				// Blue dog
				case 13:
					return _replacingIconReels[reelIndex][0];
				// Blue dog + wild
				case 14:
					return _replacingIconReels[reelIndex][1];
				// Medal dog
				case 15:
					return _replacingIconReels[reelIndex][0];
				// Medal dog + wild
				case 16:
					return _replacingIconReels[reelIndex][1];

				// Trainer woman
				case 17:
					return _replacingIconReels[reelIndex][3];
				// Trainer woman + wild
				case 18:
					return _replacingIconReels[reelIndex][2];
				// Trainer man
				case 19:
					return _replacingIconReels[reelIndex][3];
				// Trainer man + wild
				case 20:
					return _replacingIconReels[reelIndex][2];
				// Trainer woman - man
				case 21:
					return _replacingIconReels[reelIndex][3];

				default:
					return iconIndex;
			}

		}

		#endregion
	}
}
