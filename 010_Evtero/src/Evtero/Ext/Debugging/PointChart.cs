/*
 * Draws each sampled Series as a line chart inside the model's size, as a debugging overlay.
 * Update takes one sample from every series per update. Draw turns each series with at least two
 * points into a width-1 polyline, using the vertex-colour effect created when graphics content
 * loads, so Draw depends on that load having happened.
 */
using Evtero.Graphics;
using Evtero.Graphics.Effects;

namespace Evtero.Ext.Debugging
{
	public class PointChart : DrawableGameComponent
	{
		private const float LineWidth = 1f;

		private readonly Series[] _series;
		private Effect _effect;

		public PointChart(Series[] series, Game game)
			: base(game)
		{
			_series = series;
			Model = new TwoDimensionalModel();
		}

		public TwoDimensionalModel Model { get; private set; }

		public override void Update(GameTime time)
		{
			base.Update(time);
			foreach (var series in _series)
				series.Sample();
		}

		protected override void LoadComponentGfxContent()
		{
			base.LoadComponentGfxContent();
			_effect = new VertexColor(RenderSupport);
		}

		public override void Draw(GameTime time, SpriteBatchManager manager)
		{
			manager.PushStates(_effect, RenderSupport.BlendStatesManager.AlphaBlend);
			foreach (var series in _series)
			{
				// A single point cannot form a line segment, so series with fewer than two samples
				// are skipped.
				if (series.Count < 2)
					continue;
				var line = new Graphics.Polyline(LineWidth, false, Points(series));
				var vertices = line.Vertices;
				manager.Draw(null, Model.Position, vertices, vertices.Length, Model.Origin, Model.Transform, Model.Color);
			}
			manager.PopStates();
		}

		private Graphics.Polyline.PolylinePoint[] Points(Series series)
		{
			var size = Model.Size;
			float low = series.Low;
			float range = series.High - low;
			// The step spreads Capacity points across the full width, so a partly filled series
			// occupies only the left part. A width of 100 with capacity 5 gives a step of 25.
			float step = (float)size.Width / (series.Capacity - 1);
			var points = new Graphics.Polyline.PolylinePoint[series.Count];
			for (int i = 0; i < points.Length; i++)
			{
				// Values are scaled into 0..1 between Low and High and then clamped. Y is flipped
				// so higher values get a smaller y, and a flat series (range 0) lies on the bottom
				// edge.
				float share = range > 0 ? (series[i] - low) / range : 0;
				share = share < 0 ? 0 : share > 1 ? 1 : share;
				points[i] = new Graphics.Polyline.PolylinePoint(new Vector2D(i * step, size.Height * (1 - share)), series.Color);
			}
			return points;
		}
	}
}
