using Evtero.JSON;

namespace Evtero.Content
{
	// JSON names chosen: no file of the sources gives them
	public class SpriteFramesDescription
	{
		[JSONValue(Name = "texture")]
		public string TextureName;
		[JSONValue(Name = "frames", Type = JSONType.Array)]
		public SpriteFrameDescription[] SpriteFrames;

		public SpriteFramesDescription()
		{
			SpriteFrames = new SpriteFrameDescription[0];
		}
	}
}
