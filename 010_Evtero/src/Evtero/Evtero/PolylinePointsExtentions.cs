/*
 * Copies PolylinePoints over a shallow clone of the points array, so the copies share no array.
 */
namespace Evtero
{
	public static class PolylinePointsExtentions
	{
		public static Graphics.Polyline.PolylinePoints Clone(this Graphics.Polyline.PolylinePoints points)
		{
			return new Graphics.Polyline.PolylinePoints((Graphics.Polyline.PolylinePoint[])points.Points.Clone());
		}
	}
}
