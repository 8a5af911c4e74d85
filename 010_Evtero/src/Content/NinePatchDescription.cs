/*
 * Nine-patch description that adds nothing to the sprite description it inherits.
 */
namespace Evtero.Content
{
	public class NinePatchDescription : SpriteSceneObjectDescription
	{
	}
}
