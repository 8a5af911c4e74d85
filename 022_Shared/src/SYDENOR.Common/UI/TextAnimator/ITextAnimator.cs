/*
 * Animates a node toward a long value over a duration, with an optional template string.
 */
using Evtero.Scene.V3;
using System.Threading.Tasks;

namespace SYDENOR.Common.UI.TextAnimator
{
	public interface ITextAnimator
	{
		Task Animate(AbstractNode node, long to, int duration, string template = null);
	}
}
