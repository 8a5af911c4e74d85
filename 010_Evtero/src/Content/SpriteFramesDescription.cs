using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>A JSON sprite frame sheet ("SpriteFrameSheet" resource): the texture and its frames. JSON names value chosen: no file of the first commit gives them.</summary>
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
