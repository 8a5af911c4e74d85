/*
 * Renders each item of the pass in list order when the pass runs.
 */
namespace Evtero
{
	public class RenderTargetPass : AbstractPass<IRenderable>
	{
		public RenderTargetPass(int capacity) : base(capacity) {}
		
		protected override void DoPass(GameTime time)
		{
			for(int i=0; i<this.items.Count; i++)
			{
				this.items[i].Render(time);
			}
		}
	}
}
