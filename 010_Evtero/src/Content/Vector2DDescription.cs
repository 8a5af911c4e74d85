using Evtero.JSON;

namespace Evtero.Content
{
	/// <summary>A point or vector as a scene description writes it ({"x":..,"y":..}); read into a Vector2D (ResourceDescriptionExtensions.ToVector2D).</summary>
	public class Vector2DDescription
	{
		[JSONValue(Name = "x")]
		public float X;
		[JSONValue(Name = "y")]
		public float Y;

		public Vector2DDescription()
		{
		}

		public Vector2DDescription(float x, float y)
		{
			X = x;
			Y = y;
		}
	}
}
