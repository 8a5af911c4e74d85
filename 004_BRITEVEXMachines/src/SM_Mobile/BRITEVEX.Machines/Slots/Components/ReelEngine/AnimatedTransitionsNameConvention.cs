/*
 * Builds the state and object names that the anticipator activator looks up, mapping an animation
 * number to an icon id through the array. With icons {5, 9}, animation 1 gives "icon_9" and
 * "render_9". An animation number outside the array throws IndexOutOfRangeException.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    internal class AnimatedTransitionsNameConvention
    {
	    private readonly int[] _anticipationIcons;

	    public AnimatedTransitionsNameConvention(int[] anticipationIcons)
	    {
		    _anticipationIcons = anticipationIcons;
	    }

	    public FastString GetIconStateName(int animationNum)
	    {
		    return FastString.Make("icon_" + _anticipationIcons[animationNum]);
	    }

	    public FastString GetRenderIconName(int animationNum)
	    {
		    return FastString.Make("render_" + _anticipationIcons[animationNum]);
	    }

	    public FastString GetStartStateName()
	    {
			return FastString.Make("start");
	    }

	    public FastString GetEndStateName()
	    {
			return FastString.Make("end");
	    }

	    public FastString GetDefaultStateName()
	    {
			return FastString.Make("default");
	    }
    }
}
