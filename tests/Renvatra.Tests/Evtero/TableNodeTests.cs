/*
 * Checks cell virtualization and drag scrolling in the V3 table node against a 5 by 2 model of
 * strings, and eased interpolation in the animator. The binding maps string data to an Item with
 * one container view and counts every item it creates, so reuse shows as a count that stops
 * growing. Table builds an 80 high viewport of 50 by 40 cells, so two rows of two cells are
 * visible at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Components;
using Evtero.Ext.Utils;
using Evtero.Input;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Renvatra.Tests.EvteroNodes;
using Xunit;
using Index = Evtero.MVC.Index;

namespace Renvatra.Tests.Evtero
{
    public class TableNodeTests
    {
        private sealed class Item : IScrollItem
        {
            public Item(Game game) { Views = new GameComponent[] { new ContainerNode(game) }; }
            public IReadOnlyList<GameComponent> Views { get; }
            public Size ItemSize => new Size(50, 40);
            public string Text;
        }

        private sealed class Binding : DataViewBinding
        {
            private readonly Game _game;
            public int Created;
            public Binding(Game game) { _game = game; }
            protected override Type DataTypeToItemType(Type type, Index index) => type == typeof(string) ? typeof(Item) : null;
            /// <summary>
            /// Counts each new item so the test can tell reuse from creation.
            /// </summary>
            protected override IScrollItem CreateItemByType(Type type) { Created++; return new Item(_game); }
            protected override void SetDataInternal(IScrollItem item, Index index, object data, int role) => ((Item)item).Text = (string)data;
            public override Size SizeHint(Index index, Type dataType) => new Size(0, 0);
        }

        private sealed class ListModel : AbstractTableModel
        {
            private readonly string[] _items = Enumerable.Range(0, 10).Select(i => "item" + i).ToArray();
            /// <summary>
            /// Ten items in row order, two per row: row r, column c holds item 2r + c.
            /// </summary>
            public override int RowsCount => _items.Length / 2;
            public override int ColumnsCount => 2;
            public override object Data(Index index) => _items[index.Row * 2 + index.Column];
        }

        private static TableNode Table(Game game, Binding binding)
        {
            var table = new TableNode(game, binding) { BoundingRect = new Rectangle(0, 0, 100, 80), DefaultColumnWidth = 50, DefaultRowHeight = 40 };
            table.DataModel = new ListModel();
            table.Initialize();
            return table;
        }

        [Fact]
        public void Only_cells_in_the_viewport_get_items_and_items_scrolled_out_are_reused_for_the_cells_scrolled_in()
        {
            var game = new NodeTestGame().Game;
            var binding = new Binding(game);
            var table = Table(game, binding);

            // Content is 2 * 50 = 100 wide and 5 * 40 = 200 high.
            Assert.Equal(new Size(100, 200), table.ContentSize);
            Assert.Equal(new[] { "item0", "item1", "item2", "item3" }, table.CurrentVisibleItems.Select(c => ((Item)c.ScrollItem).Text));

            // Scrolling 40 down moves row 0 out and row 2 in. The two items freed serve item4 and
            // item5, so only 4 items are ever created.
            table.ContentOffset = new Vector2D(0, 40);

            var shown = table.CurrentVisibleItems.ToDictionary(c => ((Item)c.ScrollItem).Text, c => (AbstractNode)c.ScrollItem.Views[0]);
            Assert.Equal(new[] { "item2", "item3", "item4", "item5" }, shown.Keys.OrderBy(k => k));
            Assert.Equal(4, binding.Created);
            // item5 is row 2, column 1, so it sits at x 1 * 50 = 50 and y 2 * 40 = 80 in content
            // space.
            Assert.Equal(new Vector2D(50, 80), shown["item5"].TransformModel.Position);
            // y 119 lies in row 119 / 40 = 2 when rounded down, and x 50 is where column 1 starts.
            Assert.Equal(2, table.RowAt(119));
            Assert.Equal(1, table.ColumnAt(50));
        }

        [Fact]
        public void A_drag_scrolls_the_content_and_stops_at_its_end()
        {
            var game = new NodeTestGame().Game;
            var table = Table(game, new Binding(game));
            var down = new Touch(TouchDeviceType.Finger, true, 0, new Point(10, 70), 0);

            table.SendEvent(new global::Evtero.Events.TouchEvent(down));
            table.SendEvent(new global::Evtero.Events.MoveEvent(down, new Touch(TouchDeviceType.Finger, true, 0, new Point(10, 50), 16)));
            // Dragging the finger up from y 70 to 50 moves the content offset down by 20.
            Assert.Equal(new Vector2D(0, 20), table.ContentOffset);

            // A drag far past the end is held at 200 - 80 = 120, the largest offset.
            table.SendEvent(new global::Evtero.Events.MoveEvent(down, new Touch(TouchDeviceType.Finger, true, 0, new Point(10, -1000), 32)));
            Assert.Equal(new Vector2D(0, 120), table.ContentOffset);
        }

        [Fact]
        public void An_eased_interpolation_sets_the_eased_values_and_reports_done_once_it_ends()
        {
            var pulse = new ManualFramePulse();
            var values = new List<float>();
            int done = 0;
            // Runs over 100 ms from 0 to 10 with the easing t * t, and calls done at the end.
            new Animator(pulse).LinearInterpolationWithDone(100, 0, 10, values.Add, t => t * t, () => done++);

            pulse.Pulsate(50);
            Assert.Equal(0, done);
            pulse.Pulsate(50);
            pulse.Pulsate(50);

            // The middle value is 10 * 0.5 * 0.5 = 2.5 and the last is 10. The test expects done
            // to fire once, after the end.
            Assert.Equal(new[] { 0f, 2.5f, 10f }, values);
            Assert.Equal(1, done);
        }
    }
}
