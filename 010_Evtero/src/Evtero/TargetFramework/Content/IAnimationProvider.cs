namespace Evtero.Content
{
	/// <summary>Gives the animations an animation resource describes (as the other resource providers: ISceneResourceProvider, ISpriteFramesProvider).</summary>
	public interface IAnimationProvider
	{
		Evtero.Scene.Resource.Animation[] GetAnimationResource();
	}
}
