/*
 * Placeholder description plus a sprite name and frame index.
 */
using Evtero.JSON;

namespace Evtero.Content
{
	public class SpriteSceneObjectDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "sprite")]
		public string SpriteName;
		[JSONValue(Name = "frame")]
		public int Frame;
	}
}
