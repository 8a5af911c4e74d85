namespace Evtero
{
	/// <summary>Helpers over a polyline's points (the newer layout's Polyline.PolylinePoints).</summary>
	public static class PolylinePointsExtentions
	{
		/// <summary>A copy of the points: changing the copy's points leaves these as they are.</summary>
		public static Graphics.Polyline.PolylinePoints Clone(this Graphics.Polyline.PolylinePoints points)
		{
			return new Graphics.Polyline.PolylinePoints((Graphics.Polyline.PolylinePoint[])points.Points.Clone());
		}
	}
}
