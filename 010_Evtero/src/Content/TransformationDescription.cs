using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>
	/// One key frame of an InterpolationDescription: the value at a time, with the control points of a cubic curve.
	/// JSON names as SceneV2's ActionFrameResource writes a frame ("time", "value", "prevCP", "nextCP").
	/// </summary>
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
