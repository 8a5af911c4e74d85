/*
 * Applies the same mapping from animation number to icon id for the start state and the render
 * icon name. Both are virtual so that subclasses can change them. Stopping always uses the fixed
 * "default" state.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
	internal class AnimationNameConvention
	{
		private readonly int[] _anticipationIcons;

		public AnimationNameConvention(int[] anticipationIcons)
		{
			_anticipationIcons = anticipationIcons;
		}

		public virtual FastString GetStartStateName(int animationNum)
		{
			return FastString.Make("icon_" + _anticipationIcons[animationNum]);
		}

		public virtual FastString GetRenderIconName(int animationNum)
		{
			return FastString.Make("render_" + _anticipationIcons[animationNum]);
		}

		public FastString GetStopStateName()
		{
			return FastString.Make("default");
		}
	}
}
