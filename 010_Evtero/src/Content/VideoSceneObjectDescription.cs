using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>A "video" of a scene description: a placeholder playing a video. JSON names value chosen: no file of the first commit gives them.</summary>
	public class VideoSceneObjectDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "video")]
		public string VideoName;
		[JSONValue(Name = "loop")]
		public bool Loop;
	}
}
