/*
 * One keyframe: its time, its value and optional previous and next control points.
 */
using Evtero.JSON;

namespace Evtero.Content
{
	public class TransformationDescription<T>
	{
		[JSONValue(Name = "time")]
		public float Time;
		[JSONValue(Name = "value")]
		public T Value;
		[JSONValue(Name = "prevCP")]
		public T PreviousControlPoint;
		[JSONValue(Name = "nextCP")]
		public T NextControlPoint;
	}
}
