namespace Evtero.Content
{
	/// <summary>A "ninePatch" of a scene description: a sprite stretched by its frame's nine-patch rectangle.</summary>
	public class NinePatchDescription : SpriteSceneObjectDescription
	{
	}
}
