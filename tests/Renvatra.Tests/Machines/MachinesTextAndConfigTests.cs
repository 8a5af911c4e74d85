/*
 * Holds three separate checks. ChangeTextAction and AnimateTextProgressAction are run against
 * BitmapTextNodes from Panel. The HappyPaws super free spins field config is read back through
 * JsonParser's IJsonObject and IJsonArray conversions.
 */
using System.Linq;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.SlotEngine.Builders.HappyPaws;
using Evtero.Scene.V3;
using JsonParser.Contract;
using JsonParser.Implementation;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class MachinesTextAndConfigTests
    {
        /// <summary>
        /// A root holding two text nodes, so an action aimed at the root shows whether it reaches
        /// every text under it.
        /// </summary>
        private static (ContainerNode root, BitmapTextNode first, BitmapTextNode second) Panel()
        {
            var root = new ContainerNode(null);
            var first = new BitmapTextNode(null) { Id = "txt_a" };
            var second = new BitmapTextNode(null) { Id = "txt_b" };
            root.AddChild(first);
            root.AddChild(second);
            return (root, first, second);
        }

        [Fact]
        public void Change_text_writes_every_text_node_of_its_target_when_it_begins_or_only_when_it_ends()
        {
            var (root, first, second) = Panel();
            // One action targets the root and writes at once; the other targets only the first
            // node and writes on its end.
            var now = new ChangeTextAction("1,500", () => root);
            var late = new ChangeTextAction("3", () => first, changeTextOnEnd: true);

            now.Begin();
            Assert.Equal("1,500", first.TextRenderer.Text);
            Assert.Equal("1,500", second.TextRenderer.Text);
            // Beginning the late action must leave the text as the earlier action wrote it.
            late.Begin();
            Assert.Equal("1,500", first.TextRenderer.Text);
            // One Step(16) finishes it and writes the text.
            late.Step(16);
            Assert.True(late.IsDone);
            Assert.Equal("3", first.TextRenderer.Text);
        }

        [Fact]
        public void A_win_counter_counts_up_over_its_duration_and_a_skip_shows_the_final_amount()
        {
            var (_, text, _) = Panel();
            // Counts from 0 to 1000 over a duration of 1000.
            var counter = new AnimateTextProgressAction(text, 0, 1000, 1000f);

            counter.Begin();
            Assert.Equal("0", text.TextRenderer.Text);
            counter.Step(250);
            // A quarter of the duration shows a quarter of the amount, written without a group
            // separator, while End shows the final 1000 with one.
            Assert.Equal("250", text.TextRenderer.Text);
            counter.End();
            Assert.Equal("1,000", text.TextRenderer.Text);
        }

        [Fact]
        public void The_super_free_spins_field_config_reads_back_as_json_objects_of_its_icons()
        {
            // Entry 4 of the config is a list of icon objects in the order wild, dog, cat, bunny.
            var field = HappyPawsSuperFsGameFieldConfig.SuperFsConfig[4];

            Assert.Equal(new[] { "wild", "dog", "cat", "bunny" }, field.Select(icon => icon["State"].ToString()));
            Assert.Equal(new[] { "Id", "GameFieldId", "State" }, field[1].Properties().Select(p => p.Name));
            Assert.Equal(3, field[1]["Id"].ToObject<int>());
            // JSON text is first parsed to a plain object and then converted, so arrays inside it
            // read as lists of values.
            var parsed = JsonConvert.ConvertObject<IJsonObject>(JsonConvert.DeserializeObject<object>("{\"ids\":[4,5],\"on\":true}"));
            Assert.Equal(new[] { 4, 5 }, parsed["ids"].Select(x => x.ToObject<int>()));
            // Converting an object to an array gives null instead of throwing, and a missing key
            // reads as null.
            Assert.Null(JsonConvert.ConvertObject<IJsonArray>(parsed));
            Assert.Null(parsed["off"]);
            // A dictionary mixing an already converted icon with a plain number still converts,
            // and the icon stays readable inside it.
            var mixed = JsonConvert.ConvertObject(new System.Collections.Generic.Dictionary<string, object> { { "icon", field[3] }, { "level", 2 } });
            Assert.Equal("bunny", mixed["icon"]["State"].ToString());
        }
    }
}
