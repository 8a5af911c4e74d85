/*
 * Builds a one-reel, three-row FreeFallReelsEngine with linear easings and no icon art, starting
 * with stops 7, 8 and 9 from row 0 at the top down to row 2. The test hides the bottom entity,
 * moves the two above it down one row each, and sends the hidden one back to row 0, setting each
 * target stop before its move. It then updates frame by frame until all three have landed on 5, 7
 * and 8.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using Xunit;

namespace Renvatra.Tests.Reels
{
    // FreeFallReelsEngine as the free-fall action plan drives it: an icon explodes out of the reel, the icons above
    // it fall into the gap and the exploded one drops in again from the top, each landing on the stop the server sent.
    public class FreeFallReelsTests
    {
        private sealed class Config : IReelsConfig
        {
            /// <summary>
            /// A 100 by 300 slot of 100 by 100 symbols holds the three rows of one reel; both
            /// easings are linear, s + d * t.
            /// </summary>
            public Vector2D SlotSize { get { return new Vector2D(100, 300); } }
            public Vector2D SymbolSize { get { return new Vector2D(100, 100); } }
            public Vector2D Offset { get { return Vector2D.Zero; } }
            public float FPS { get { return 60; } }
            public int ReelCount { get { return 1; } }
            public int LineCount { get { return 3; } }
            public Func<float, float, float, float> GetStartEasing(int reelIndex) { return (t, s, d) => s + d * t; }
            public Func<float, float, float, float> GetStopEasing(int reelIndex) { return (t, s, d) => s + d * t; }
        }

        private sealed class Icons : IReelsIconsObject
        {
            private readonly List<IconsInfo> _icons = new List<IconsInfo>();
            public List<IconsInfo> DrawableIcons { get { return _icons; } }
        }

        private sealed class NoIconArt : IIconModel
        {
            /// <summary>
            /// Null icons and empty mappings let the engine run without any scene art.
            /// </summary>
            public SceneObject Icon(int reelIndex, int iconIndex, bool animated = true) { return null; }
            public BaseSoundSceneObject GetIconSound(int iconIndex) { return null; }
            public Dictionary<int, int> StaticIconsMapping { get { return new Dictionary<int, int>(); } }
            public Dictionary<int, int> AnimatedIconsMapping { get { return new Dictionary<int, int>(); } }
            public Dictionary<int, int> SoundsMapping { get { return new Dictionary<int, int>(); } }
        }

        [Fact]
        public void IconsAboveAnExplodedIconFallOntoTheNewStops()
        {
            var enumerator = new DefaultIconEnumerator(1, 3);
            enumerator.SetSpinedReels(new List<List<int>> { new List<int> { 1 } });
            // Three one-element lists, read back below as rows 0, 1 and 2 of reel 0.
            enumerator.SetInitialReels(new List<List<int>> { new List<int> { 7 }, new List<int> { 8 }, new List<int> { 9 } });
            var engine = new FreeFallReelsEngine(null, new Icons(), new Icons(), new NoIconArt(), new Config(), enumerator);
            engine.Initialize();
            engine.Configure();
            Assert.Equal(new[] { 7, 8, 9 }, new[] { engine.GetStopedIconIndex(0, 0), engine.GetStopedIconIndex(0, 1), engine.GetStopedIconIndex(0, 2) });

            // Row 0 gets the new icon 5; rows 1 and 2 get 7 and 8, the icons that fall one row.
            var newStops = new[] { 5, 7, 8 };
            var exploded = engine.GetStopedEntity(0, 2);
            var above = new[] { engine.GetStopedEntity(0, 1), engine.GetStopedEntity(0, 0) };
            var landed = 0;
            engine.EntityStoped += entity => landed++;
            var velocity = new Vector2D(0, 3000);

            engine.HideEntity(exploded);
            for (var i = 0; i < above.Length; i++)
            {
                // At i = 0 the row 1 entity moves to row 2 with stop 8; at i = 1 the row 0 entity
                // moves to row 1 with stop 7.
                enumerator.SetWinIndex(0, 2 - i, newStops[2 - i]);
                engine.MoveEntityTo(above[i], 2 - i, velocity);
            }
            enumerator.SetWinIndex(0, 0, newStops[0]);
            engine.MoveEntityTo(exploded, 0, velocity);

            var time = new GameTime(TimeSpan.FromMilliseconds(16), TimeSpan.Zero);
            // At 16 ms a frame, the loop stops once three entities have landed, or after 1000
            // frames so that a stuck fall still ends.
            for (var frame = 0; frame < 1000 && landed < 3; frame++)
                engine.Update(time);

            Assert.Equal(3, landed);
            Assert.Equal(newStops, new[] { engine.GetStopedIconIndex(0, 0), engine.GetStopedIconIndex(0, 1), engine.GetStopedIconIndex(0, 2) });
        }
    }
}
