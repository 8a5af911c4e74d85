using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>A "sprite" of a scene description: a placeholder showing a frame of a sprite sheet.
	/// JSON names "sprite" (as the buttons and progress bars name theirs) and "frame" (as AnimationDescription names the frame track).</summary>
	public class SpriteSceneObjectDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "sprite")]
		public string SpriteName;
		[JSONValue(Name = "frame")]
		public int Frame;
	}
}
