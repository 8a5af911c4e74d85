using Evtero.JSON;

namespace Evtero.Content
{
	// JSON names chosen: no file of the sources gives them
	public class VideoSceneObjectDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "video")]
		public string VideoName;
		[JSONValue(Name = "loop")]
		public bool Loop;
	}
}
