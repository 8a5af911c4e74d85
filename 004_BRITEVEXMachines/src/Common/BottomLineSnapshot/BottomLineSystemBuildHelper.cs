using ReelsEngine;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot
{
	public static class BottomLineCalculateSystemBuilder
	{
        //default update orders maybe not specifying, but for condfigs with delay rdy not depended on spin response update orders both system must be higher than 700.
		public static BottomLineCalculateSystem Build(ReelEngine reelEngine)
		{
			return new BottomLineCalculateSystem(reelEngine) {UpdateOrder = 710};
		}
	}

	public static class BottomLineRenderSystemBuilder
	{
        //default update orders maybe not specifying, but for condfigs with delay rdy not depended on spin response update orders both system must be higher than 700.
		public static BottomLineRenderSystem Build(ReelEngine reelEngine, IDrawableSnapshot drawableSource, double offsetRatio = 0.6)
		{
			return new BottomLineRenderSystem(reelEngine, drawableSource, offsetRatio) {UpdateOrder = 910};
		}
	}
}
