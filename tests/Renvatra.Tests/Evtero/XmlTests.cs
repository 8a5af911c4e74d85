/*
 * Loads XML text through a UTF-8 stream and checks how elements are found, how a missing attribute
 * reads as null, and how numeric attributes fall back to a default.
 */
using System.IO;
using System.Linq;
using System.Text;
using Evtero;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class XmlTests
    {
        private static Xml Load(string text)
        {
            return Xml.Load(new MemoryStream(Encoding.UTF8.GetBytes(text)));
        }

        [Fact]
        public void Elements_of_a_sequence_collect_every_round_in_document_order()
        {
            using (var xml = Load("<Game name='g'><Rounds><Round name='a'/><Round name='b' jump='false'/></Rounds><Rounds><Round name='c'/></Rounds></Game>"))
            {
                // Elements on a sequence gathers the children of both Rounds parents, so c from
                // the second parent follows a and b from the first.
                var rounds = xml.Root.Elements("Rounds").Elements("Round").ToArray();

                Assert.Equal(new[] { "a", "b", "c" }, rounds.Select(r => r.Attribute("name")));
                Assert.Null(rounds[0].Attribute("jump"));
                Assert.Equal("false", rounds[1].Attribute("jump"));
            }
        }

        [Fact]
        public void Numeric_attributes_read_invariantly_and_fall_back_to_the_default()
        {
            using (var xml = Load("<particleEmitterConfig><speed value='12.5'/><maxParticles value='x'/></particleEmitterConfig>"))
            {
                Assert.Equal(12.5f, xml.Root.Element("speed").ReadAttributeAsFloat("value", 0f));
                // The text x does not parse as an integer, so the given default 7 is returned and
                // no exception is thrown.
                Assert.Equal(7, xml.Root.Element("maxParticles").ReadAttributeAsInt32("value", 7));
                // A missing child element reads as null rather than throwing.
                Assert.Null(xml.Root.Element("angle"));
            }
        }
    }
}
