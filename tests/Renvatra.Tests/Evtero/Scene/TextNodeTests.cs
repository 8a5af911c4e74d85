/*
 * Checks text measuring and wrapping in bitmap text nodes against a fixed glyph map, and the play,
 * pause, stop and loop rules of sound players. The glyph map has plain widths and one kerning
 * pair, so bounds can be worked out by hand. The test player counts rewinds and lets the test end
 * the sound by calling the end-reached hook.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.AudioPlayers;
using Evtero.Graphics;
using Evtero.Scene.V3;
using Xunit;

namespace Renvatra.Tests.Evtero.Scene
{
    public class TextNodeTests
    {
        /// <summary>Glyph map fixture: every letter 10 wide, 'w' 16; kerning -3 between 'a' and 'w'; lines 20 high.</summary>
        private class FixedGlyphMap : AbstractGlyphMap
        {
            public FixedGlyphMap() : base(null)
            {
            }

            public override Texture2D Texture => null;
            public override int LineHeight => 20;
            public override int BaseOffset => 16;
            /// <summary>
            /// A newline gets no glyph at all. Every other char gets a glyph with the fixed widths.
            /// </summary>
            public override Glyph this[char index] => index == '\n' ? null : new Glyph(index, 8, index == 'w' ? 16 : 10);
            public override int GetKerningValue(int first, int second) => first == 'a' && second == 'w' ? -3 : 0;
            public override bool ContainsGlyphs(string text) => true;
            public override Glyph[] WarmUp(string text) => new Glyph[0];
        }

        /// <summary>Player fixture: the test says when the sound runs out.</summary>
        private class TestPlayer : AbstractPlayer
        {
            public int Rewinds;
            protected override void Rewind() => Rewinds++;
            public void RunOut() => OnEndReached();
        }

        [Fact]
        public void A_text_node_measures_its_text_from_the_glyph_advances_and_kerning()
        {
            var node = new BitmapTextNode(null);
            node.TextLineRenderer.GlyphMap = new FixedGlyphMap();
            node.TextLineRenderer.UseKerning = true;
            var changes = new List<string>();
            node.TextLineRenderer.TextChanged += changes.Add;

            node.TextLineRenderer.Text = "baw";
            // Setting the same text again raises no TextChanged, so changes holds one entry.
            node.TextLineRenderer.Text = "baw";

            Assert.Equal(new Size(10 + 10 - 3 + 16, 20), node.TextRenderer.TextBounds);
            Assert.Equal(new[] { "baw" }, changes);
            node.TextLineRenderer.Text = "b";
            Assert.Equal(10, node.TextRenderer.TextBounds.Width);
        }

        [Fact]
        public void A_multiline_node_wraps_its_text_at_its_width()
        {
            var node = new MultilineBitmapTextNode(null) { BoundingRect = new Rectangle(0, 0, 100, 200) };
            node.TextBlockRenderer.GlyphMap = new FixedGlyphMap();

            // Each word is 40 wide and each space 10. "aaaa bbbb" takes 90 and fits in 100, but
            // adding " cccc" would make 140, so the text breaks into two lines of 20. The bounds
            // report the node's width of 100.
            node.TextBlockRenderer.Text = "aaaa bbbb cccc";
            Assert.Equal(new Size(100, 40), node.TextRenderer.TextBounds);

            // At 150 the whole 140-wide text fits, so changing the rect alone is expected to
            // rewrap it to one line.
            node.BoundingRect = new Rectangle(0, 0, 150, 200);
            Assert.Equal(new Size(150, 20), node.TextRenderer.TextBounds);
        }

        [Fact]
        public void A_sound_node_plays_pauses_and_stops_through_its_player()
        {
            var player = new TestPlayer();
            var node = new SoundPlayerNode(null) { Player = player };

            node.Play();
            Assert.Equal(PlayerState.Playing, node.State);
            // Play from the start rewinds once, while resuming after Pause does not rewind.
            node.Pause();
            node.Play();
            Assert.Equal(PlayerState.Playing, node.State);
            Assert.Equal(1, player.Rewinds);
            node.Stop();
            Assert.Equal(PlayerState.Stopped, node.State);
            // Play after Stop rewinds again, which makes 2.
            node.Play();
            Assert.Equal(2, player.Rewinds);
        }

        [Fact]
        public void A_looping_sound_starts_over_and_a_plain_one_stops_and_reports_the_end()
        {
            var player = new TestPlayer { Looping = true };
            int finished = 0;
            player.PlayingFinished += () => finished++;
            player.Play();

            // With Looping on, reaching the end keeps the player playing and raises no
            // PlayingFinished.
            player.RunOut();
            Assert.Equal(PlayerState.Playing, player.State);
            player.Looping = false;
            // Without looping, the end stops the player and raises PlayingFinished once.
            player.RunOut();

            Assert.Equal(PlayerState.Stopped, player.State);
            Assert.Equal(1, finished);
        }
    }
}
