using System.Linq;
using BRITEVEX.Machines.Slots.LineAllocator.Builders;
using BRITEVEX.Machines.Slots.LineAllocator.Configs;
using Evtero;
using Xunit;

namespace Renvatra.Tests.Reels
{
    // The line allocator's LineBuilder: a win line over the reels config becomes a polyline from its start beside the
    // reels through the centers of its cells (cells in a straight run give no point between) to its end.
    public class LineBuilderTests
    {
        [Fact]
        public void A_line_runs_from_its_start_through_the_centers_of_its_cells_to_its_end()
        {
            var reels = new ReelsConfig(3, 3, Vector2D.Zero, new Vector2D(100, 100), new Size(300, 300), new Size(100, 100), new Size(20, 20));
            var straight = new InternalLineItemConfig { Cells = new[] { 1, 1, 1 }, StartAt = new Vector2D(0, 150), EndAt = new Vector2D(300, 150) };
            var vee = new InternalLineItemConfig { Cells = new[] { 0, 2, 0 }, StartAt = new Vector2D(0, 50), EndAt = new Vector2D(300, 50) };

            var model = new LineBuilder(reels, 5).Build(new[] { straight, vee }, new Size(100, 100));

            Assert.Equal(new[] { new Vector2D(0, 150), new Vector2D(300, 150) },
                model.LinesData[0].Points.Select(p => p.Point).ToArray());
            Assert.Equal(new[] { new Vector2D(0, 50), new Vector2D(50, 50), new Vector2D(150, 250), new Vector2D(250, 50), new Vector2D(300, 50) },
                model.LinesData[1].Points.Select(p => p.Point).ToArray());
        }
    }
}
