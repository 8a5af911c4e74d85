using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>The "video" track of an animation description: where in the video the animation starts (as ParticleAnimationDescription for particles).</summary>
	public class VideoAnimationDescription
	{
		[JSONValue(Name = "time")]
		public float Time;
		[JSONValue(Name = "duration")]
		public float Duration;
	}
}
