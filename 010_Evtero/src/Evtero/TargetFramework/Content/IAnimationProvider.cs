/*
 * Supplies an array of animation resources.
 */
namespace Evtero.Content
{
	public interface IAnimationProvider
	{
		Evtero.Scene.Resource.Animation[] GetAnimationResource();
	}
}
