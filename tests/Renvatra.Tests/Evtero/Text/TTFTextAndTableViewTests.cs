/*
 * Checks TrueType labels and the table view against real font data and a live data model. Each
 * test instance copies a system DejaVu Sans font into a new temporary folder and builds a
 * ContentManager over it, so labels load the font by its file name, and Dispose deletes the
 * folder. The font checks use ranges rather than exact pixels. The table test follows the row
 * inserts and removals that the model raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.Storage;
using Renvatra.Tests.EvteroNodes;
using Xunit;
using Index = Evtero.MVC.Index;

namespace Renvatra.Tests.Evtero.Text
{
    public class TTFTextAndTableViewTests : IDisposable
    {
        /// <summary>
        /// The tests need this font at this path on the machine that runs them. Otherwise File.Copy
        /// throws in the constructor.
        /// </summary>
        private const string Font = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        /// <summary>
        /// xUnit makes one instance per test, so each test gets its own folder.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("fonts").FullName;
        private readonly NodeTestGame _test = new NodeTestGame();

        public TTFTextAndTableViewTests()
        {
            File.Copy(Font, Path.Combine(_dir, "font.ttf"));
        }

        public void Dispose()
        {
            // Deletes the folder along with the copied font.
            Directory.Delete(_dir, true);
        }

        private ContentManager Content()
        {
            // Each call builds a new ContentManager that reads from the temporary folder.
            return new ContentManager(_test.Game, new FileStorage(_dir));
        }

        [Fact]
        public void A_ttf_label_measures_its_text_with_the_font_and_remeasures_when_its_size_changes()
        {
            var label = new TTFSceneObject(_test.Game, Content(), "font.ttf");
            // Loads the font before any text is set or measured.
            label.LoadGfxContent();
            label.Text = "Hello";

            var small = label.TextLineRenderer.TextBounds;
            Assert.InRange(small.Width, 30, 60);
            Assert.InRange(small.Height, 16, 22);

            // At size 32 the width is expected to be twice the first width, give or take 4, and
            // the height is expected to grow.
            label.Size = 32;
            var large = label.TextLineRenderer.TextBounds;
            Assert.InRange(large.Width, small.Width * 2 - 4, small.Width * 2 + 4);
            Assert.True(large.Height > small.Height);

            label.Text = "Hello\u0378";
            Assert.Equal(large.Width, label.TextLineRenderer.TextBounds.Width);
        }

        [Fact]
        public void A_trimmed_text_is_cut_with_dots_to_the_label_width_and_a_short_one_stays_whole()
        {
            var label = new TTFSceneObject(_test.Game, Content(), "font.ttf");
            label.LoadGfxContent();
            label.Model.Size = new Size(80, 20);

            // The outer spaces are expected to go. A name too wide for 80 is cut to a prefix that
            // ends in ... and still fits in 80.
            label.SetTrimmedText("  Alexandra Konstantinopoulou ");
            Assert.EndsWith("...", label.Text);
            Assert.StartsWith("Alex", label.Text);
            Assert.True(label.TextLineRenderer.TextBounds.Width <= 80);

            // A short text fits whole, so only the spaces are removed.
            label.SetTrimmedText(" Ann ");
            Assert.Equal("Ann", label.Text);
        }

        [Fact]
        public void A_multiline_ttf_label_wraps_its_text_into_its_width()
        {
            var label = new MultilineTTFSceneObject(_test.Game, Content(), "font.ttf");
            label.LoadGfxContent();
            // Wraps at 90 wide, and 500 leaves room for every line.
            label.TextRenderer.Bounds = new Size(90, 500);
            label.Text = "one two three four five six seven";

            var bounds = label.TextRenderer.TextBounds;
            Assert.True(bounds.Width <= 90);
            // Seven words cannot fit in 90 on fewer lines, and the test accepts three or more
            // lines of at least 17 each.
            Assert.True(bounds.Height >= 3 * 17);
        }

        private sealed class Item : IScrollItem
        {
            public Item(Game game) { Views = new GameComponent[] { new SceneObject(game, null) }; }
            public IReadOnlyList<GameComponent> Views { get; }
            public Size ItemSize => new Size(50, 40);
        }

        private sealed class Binding : DataViewBinding
        {
            private readonly Game _game;
            public Binding(Game game) { _game = game; }
            protected override Type DataTypeToItemType(Type type, Index index) => type == typeof(string) ? typeof(Item) : null;
            protected override IScrollItem CreateItemByType(Type type) => new Item(_game);
            protected override void SetDataInternal(IScrollItem item, Index index, object data, int role) { }
            public override Size SizeHint(Index index, Type dataType) => new Size(0, 0);
        }

        private sealed class ListModel : AbstractTableModel
        {
            public readonly List<string> Items = new List<string> { "a", "b", "c" };
            public override int RowsCount => Items.Count;
            public override int ColumnsCount => 1;
            public override object Data(Index index) => Items[index.Row];

            public void Add(string item)
            {
                Items.Add(item);
                // Tells listeners that one row was added at the end, so the table can grow its
                // content.
                OnRowsInserted(Items.Count - 1, 1);
            }

            protected override bool DoRemoveRows(int row, int count)
            {
                // Rejects a range that starts before 0 or runs past the end, leaving the list
                // unchanged, and returns false.
                if (row < 0 || row + count > Items.Count)
                    return false;
                Items.RemoveRange(row, count);
                return true;
            }
        }

        [Fact]
        public void A_table_views_rows_follow_its_models_inserts_and_removals()
        {
            var model = new ListModel();
            var table = new TableView(_test.Game, new Binding(_test.Game)) { DefaultColumnWidth = 50, DefaultRowHeight = 40 };
            table.Model.Size = new Size(50, 80);
            table.DataModel = model;
            table.Initialize();
            // 3 rows of 40 give a height of 120, in one column 50 wide.
            Assert.Equal(new Size(50, 120), table.ContentSize);

            model.Add("d");
            // With four rows the content is 160 high, and row 3 begins at 3 * 40 = 120.
            Assert.Equal(160, table.ContentSize.Height);
            Assert.Equal(120, table.VisualRect(0, 3).Y);

            // The model's RemoveRows is expected to hand the range to DoRemoveRows. Removing rows
            // 0 and 1 leaves 2 rows, 80 high.
            Assert.True(model.RemoveRows(0, 2));
            Assert.Equal(80, table.ContentSize.Height);
            // Row 5 is past the 2 rows left, so DoRemoveRows rejects it and the height stays 80.
            Assert.False(model.RemoveRows(5, 1));
            Assert.Equal(80, table.ContentSize.Height);
        }
    }
}

namespace Renvatra.Tests.Evtero.Text
{
    using global::Evtero.Scene.Widgets;

    /// <summary>
    /// Checks that a stacked check box picks its visible child from a button state built from Down
    /// and Enable.
    /// </summary>
    public class StackedWidgetTests
    {
        [Fact]
        public void A_stacked_check_box_shows_the_component_of_its_state_as_it_is_checked_and_disabled()
        {
            var game = new NodeTestGame().Game;
            var box = new StackedCheckBox(game, null);
            var off = new SceneObject(game, null) { Id = "off" };
            var on = new SceneObject(game, null) { Id = "on" };
            var disabled = new SceneObject(game, null) { Id = "disabled" };
            box.AddChild(off);
            box.AddChild(on);
            box.AddChild(disabled);
            box.Layout.SetComponentForState(ButtonState.Enabled, "off");
            box.Layout.SetComponentForState(ButtonState.PressedEnabled, "on");
            box.Layout.SetComponentForState(ButtonState.Disabled, "disabled");
            box.Initialize();
            Assert.Same(off, box.Layout.Current);

            // Down while enabled gives PressedEnabled, which shows on and hides off.
            box.Down = true;
            Assert.Same(on, box.Layout.Current);
            Assert.False(off.Visible);

            box.Down = false;
            // With Enable false the box is in the Disabled state, so the layout shows disabled.
            box.Enable = false;
            Assert.Same(disabled, box.Layout.Current);
            Assert.True(disabled.Visible);
        }
    }
}
