/*
 * Pairs a drawable polyline with the color it is drawn in.
 */
using Evtero;
using Evtero.Graphics;

namespace ReelsEngine.Lines
{
	public class ColoringLine
	{
		public Color Color;
		public Polyline Line;
		
		public ColoringLine(Color color, Polyline line)
		{
			this.Color = color;
			this.Line = line;
		}
	}
}
