/*
 * Builds a content hierarchy whose config node reads from a temporary folder, and loads a JSON
 * line sheet through the machines resource factory. The polyline provider must be registered on
 * the game first. The checks cover point values, a given color, the default color when none is
 * given, and null for a missing file.
 */
using System.IO;
using BRITEVEX.Machines.Resources;
using ContentSystem;
using Evtero;
using Evtero.Content;
using Evtero.Polyline;
using Evtero.Storage;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class PolylineSheetTests
    {
        [Fact]
        public void A_machine_reads_its_line_sheet_from_its_config_folder_through_the_platform_provider()
        {
            var folder = Directory.CreateTempSubdirectory("machine").FullName;
            try
            {
                // One line of two points: the first point carries a full red color and the second
                // has no color.
                File.WriteAllText(Path.Combine(folder, "lines.json"),
                    "{\"lines\":[{\"points\":[{\"point\":{\"x\":10,\"y\":20},\"color\":{\"r\":255,\"g\":0,\"b\":0,\"a\":255}},{\"point\":{\"x\":30,\"y\":40}}]}]}");
                var test = new NodeTestGame();
                // Without this registration the factory would have no way to read the JSON sheet.
                test.Game.MediaProviders.Register(typeof(global::Evtero.Polyline.IResourceProvider), new JsonPolylineSheetProvider());
                var root = new ContentNode("", null);
                // The root is named with an empty string, and its config child wraps the temporary
                // folder where lines.json sits.
                root.AddChild(new ContentNode("config", new HierarchicContentManager(null, new ContentManager(test.Game, new FileStorage(folder)))));
                var factory = new MachinesResourceFactory(new MachinesContentProvider(new ContentHierarchy(root)), test.Game, new string[0]);

                var sheet = factory.LoadPolylineSheet("lines.json");

                Assert.Equal(1, sheet.Count);
                Assert.Equal(2, sheet[0].Count);
                Assert.Equal(new Vector2D(30, 40), sheet[0][1].Point);
                Assert.Equal(Color.Red, sheet[0][0].Color);
                // The point without a color reads as white.
                Assert.Equal(Color.White, sheet[0][1].Color);
                Assert.Null(factory.LoadPolylineSheet("missing.json"));
            }
            finally
            {
                // Runs even when an assertion fails, so the folder never outlives the test.
                Directory.Delete(folder, true);
            }
        }
    }
}
