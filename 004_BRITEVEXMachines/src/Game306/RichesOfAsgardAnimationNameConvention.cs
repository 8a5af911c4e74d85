/*
 * Name convention for game 306 that collapses every animation number above the scatter id to the
 * scatter id before building render-icon and start-state names. The base convention therefore
 * never sees a higher number.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	internal class RichesOfAsgardAnimationNameConvention : AnimationNameConvention
	{
		private const int ScatterAnimId = 1;

		public RichesOfAsgardAnimationNameConvention(int[] anticipationIcons)
			: base(anticipationIcons)
		{
		}

		public override FastString GetRenderIconName(int animationNum)
		{
			var correctIndex = CorrectIndex(animationNum);
			return base.GetRenderIconName(correctIndex);
		}

		public override FastString GetStartStateName(int animationNum)
		{
			var correctIndex = CorrectIndex(animationNum);
			return base.GetStartStateName(correctIndex);
		}

		/// <summary>
		/// Numbers up to ScatterAnimId pass through unchanged, and any higher number maps to 1. For
		/// example, 0 stays 0, 1 stays 1, and 3 becomes 1. Negative numbers also pass through.
		/// </summary>
		private int CorrectIndex(int animationNum)
		{
			if (animationNum <= ScatterAnimId)
			{
				return animationNum;
			}

			return ScatterAnimId; // ignore single feature icons and use single icon value
		}
	}
}
