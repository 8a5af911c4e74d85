namespace Evtero.Graphics
{
	/// <summary>
	/// One frame's drawing of a V3 node tree: the sprite batch the nodes draw into, with its stack of batch states
	/// (a node pushes its blend/effect states, draws, and pops them).
	/// </summary>
	public class RenderContext
	{
		public RenderContext(SpriteBatchManager batchStateManager)
		{
			BatchStateManager = batchStateManager;
		}

		public SpriteBatchManager BatchStateManager { get; private set; }
	}
}
