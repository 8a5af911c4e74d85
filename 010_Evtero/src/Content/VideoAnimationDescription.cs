/*
 * JSON-mapped float pair giving a time and a duration.
 */
using Evtero.JSON;

namespace Evtero.Content
{
	public class VideoAnimationDescription
	{
		[JSONValue(Name = "time")]
		public float Time;
		[JSONValue(Name = "duration")]
		public float Duration;
	}
}
