using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.SlotEngine.Builders.HappyPaws;
using ContentSystem;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene.V3;
using JsonParser.Contract;
using JsonParser.Implementation;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class MachinesTextAndConfigTests
    {
        // A content folder that holds no loaded assets, only files by name.
        private class FileFolder : IHierarchicContentManager
        {
            private readonly string _name;
            private readonly string _text;

            public FileFolder(string name = null, string text = null)
            {
                _name = name;
                _text = text;
            }

            public IHierarchicContentManager Parent { get; set; }
            public ReadOnlyCollection<IContentManager> Children => new ReadOnlyCollection<IContentManager>(new IContentManager[0]);
            public void AddChild(IHierarchicContentManager manager) => manager.Parent = this;
            public void RemoveChild(IHierarchicContentManager manager) => manager.Parent = null;
            public T Load<T>(string name, Stream stream = null) where T : class => null;
            public object Load(Type type, string name, Stream stream = null) => null;
            public T Load<T>(ResourceInfo info, Stream stream = null) where T : class => null;
            public object Load(Type type, ResourceInfo info, Stream stream = null) => null;
            public Stream OpenStream(string name) => name == _name ? new MemoryStream(Encoding.UTF8.GetBytes(_text)) : null;
            public string MakeAssetPath(string basePath, string assetName) => basePath + "/" + assetName;
            public void UnLoad() { }
            public void Dispose() { }
        }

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
            var now = new ChangeTextAction("1,500", () => root);
            var late = new ChangeTextAction("3", () => first, changeTextOnEnd: true);

            now.Begin();
            Assert.Equal("1,500", first.TextRenderer.Text);
            Assert.Equal("1,500", second.TextRenderer.Text);
            late.Begin();
            Assert.Equal("1,500", first.TextRenderer.Text);
            late.Step(16);
            Assert.True(late.IsDone);
            Assert.Equal("3", first.TextRenderer.Text);
        }

        [Fact]
        public void A_win_counter_counts_up_over_its_duration_and_a_skip_shows_the_final_amount()
        {
            var (_, text, _) = Panel();
            var counter = new AnimateTextProgressAction(text, 0, 1000, 1000f);

            counter.Begin();
            Assert.Equal("0", text.TextRenderer.Text);
            counter.Step(250);
            Assert.Equal("250", text.TextRenderer.Text);
            counter.End();
            Assert.Equal("1,000", text.TextRenderer.Text);
        }

        [Fact]
        public void The_machine_resource_factory_reads_a_reels_polyline_sheet_from_the_config_folder()
        {
            const string sheet = "{\"header\":{\"type\":\"PolylineSheet\"},\"resource\":{\"lines\":[" +
                                 "{\"points\":[{\"point\":{\"x\":0,\"y\":100},\"color\":{\"r\":255,\"g\":0,\"b\":0,\"a\":255}},{\"point\":{\"x\":500,\"y\":100}}]}," +
                                 "{\"points\":[{\"point\":{\"x\":0,\"y\":0}},{\"point\":{\"x\":250,\"y\":200}},{\"point\":{\"x\":500,\"y\":0}}]}]}}";
            var root = new ContentNode("", new FileFolder());
            root.AddChild(new ContentNode("config", new FileFolder("polylineSheet_0.json", sheet)));
            var factory = new MachinesResourceFactory(new MachinesContentProvider(new ContentHierarchy(root)), null, new string[0]);

            var lines = factory.LoadPolylineSheet("polylineSheet_0.json");

            Assert.Equal(2, lines.Count);
            Assert.Equal(3, lines[1].Cast<PolylineDataItem>().Count());
            Assert.Equal(250f, lines[1][1].Point.X);
            Assert.Equal(255, lines[0][0].Color.R);
            Assert.Equal(0, lines[0][0].Color.G);
            Assert.Null(factory.LoadPolylineSheet("missing.json"));
        }

        [Fact]
        public void The_super_free_spins_field_config_reads_back_as_json_objects_of_its_icons()
        {
            var field = HappyPawsSuperFsGameFieldConfig.SuperFsConfig[4];

            Assert.Equal(new[] { "wild", "dog", "cat", "bunny" }, field.Select(icon => icon["State"].ToString()));
            Assert.Equal(new[] { "Id", "GameFieldId", "State" }, field[1].Properties().Select(p => p.Name));
            Assert.Equal(3, field[1]["Id"].ToObject<int>());
            var parsed = JsonConvert.ConvertObject<IJsonObject>(JsonConvert.DeserializeObject<object>("{\"ids\":[4,5],\"on\":true}"));
            Assert.Equal(new[] { 4, 5 }, parsed["ids"].Select(x => x.ToObject<int>()));
            Assert.Null(JsonConvert.ConvertObject<IJsonArray>(parsed));
            Assert.Null(parsed["off"]);
            var mixed = JsonConvert.ConvertObject(new System.Collections.Generic.Dictionary<string, object> { { "icon", field[3] }, { "level", 2 } });
            Assert.Equal("bunny", mixed["icon"]["State"].ToString());
        }
    }
}
