using System.Linq;
using Evtero;
using Evtero.Graphics;
using ReelsEngine.Lines;
using Xunit;

namespace Renvatra.Tests.Reels
{
    // A win line is drawn through the reels but not over a winning icon: the part of its polyline inside the icon's
    // frame (the line model's symbol bound) turns transparent; the rest keeps the line's colour.
    public class WinLineTests
    {
        private static PolylineData Line(params float[] xy)
        {
            return new PolylineData(Enumerable.Range(0, xy.Length / 2).Select(i => new PolylineDataItem(new Vector2D(xy[2 * i], xy[2 * i + 1]), Color.Red)));
        }

        [Fact]
        public void WinLineIsCutWhereItCrossesTheWinningIconsFrame()
        {
            var winLine = Line(0, 50, 300, 50);
            var iconFrame = Line(100, 0, 200, 0, 200, 100, 100, 100, 100, 0);

            var cut = new PolylineExcluder().Exclude(winLine, iconFrame);

            var points = Enumerable.Range(0, cut.Count).Select(i => cut[i]).ToList();
            Assert.Equal(new[] { 0f, 100f, 200f, 300f }, points.Select(p => p.Point.X));
            Assert.Equal(new[] { Color.Red, Color.Transparent, Color.Red }, points.Take(3).Select(p => p.Color));
            Assert.Equal(2, winLine.Count); // the line model's own line stays whole
        }
    }
}
