/*
 * JSON x/y pair; the parameterless constructor leaves both coordinates at zero.
 */
using Evtero.JSON;

namespace Evtero.Content
{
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
