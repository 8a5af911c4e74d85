/*
 * Collects profiling figures: per-pass render times, one pulsate duration, texture and video
 * buffer byte counts, and an estimate of the pixels covered by flushed sprite batches. Every
 * recording method is conditional on PROFILE, so without that symbol the calls are removed and the
 * public figures keep their initial values. SetPasses must run before pass timing. Each frame then
 * calls PassStart and PassEnd once per pass, in order, and then EndFrame to publish DrawnPixels
 * and rewind the pass index.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using Evtero.Graphics;

namespace Evtero;

public class Container<T>
{
    public T Data;
}

public static class PerformanceCollector
{
    /// <summary>
    /// ConditionalWeakTable values must be reference types, hence the Container box, whose count
    /// can be updated in place.
    /// </summary>
    public static ConditionalWeakTable<Graphics.Sprite, Container<int>> TransparentSpriteDrawCount =
        new ConditionalWeakTable<Graphics.Sprite, Container<int>>();

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static string[] Passes;

    private static readonly List<string> _loadedContentManagers = new();

    private static double[] passTimings;
    private static Stopwatch watch = new();
    /// <summary>
    /// passId indexes passTimings, and PassStart pre-increments it, so -1 makes the first pass of a
    /// frame land at 0.
    /// </summary>
    private static int passId = -1;
    private static double pulsateDuration;
    private static int textureAlloc;
    private static int binkAlloc;
    private static float currentDrawnPixels;

    public static float DrawnPixels;
    public static Game Game;

    public static int BinkMemory => binkAlloc;
    public static int TextureMemory => textureAlloc;
    public static double PulsateDuration => pulsateDuration;

    public static double[] PassTimings => passTimings;

    public static IReadOnlyList<string> LoadedContentManagers => _loadedContentManagers;

    [Conditional("PROFILE")]
    public static void TextureAlloc(int bytes)
    {
        Interlocked.Add(ref textureAlloc, bytes);
    }
        
    [Conditional("PROFILE")]
    public static void TextureFree(int bytes)
    {
        Interlocked.Add(ref textureAlloc, -bytes);
    }

    [Conditional("PROFILE")]
    public static void EndFrame()
    {
        passId = -1;
        DrawnPixels = currentDrawnPixels;
        currentDrawnPixels = 0;
    }

    [Conditional("PROFILE")]
    public static void PassStart()
    {
        passId++;
        watch.Restart();
    }

    [Conditional("PROFILE")]
    public static void PassEnd()
    {
        watch.Stop();
        passTimings[passId] = watch.Elapsed.TotalMilliseconds;
    }

    /// <summary>
    /// Shares the stopwatch with pass timing, so a pulsate measurement taken between PassStart and
    /// PassEnd would restart that pass's clock.
    /// </summary>
    [Conditional("PROFILE")]
    public static void PulsateStart()
    {
        watch.Restart();
    }

    [Conditional("PROFILE")]
    public static void PulsateEnd()
    {
        watch.Stop();
        pulsateDuration = watch.Elapsed.TotalMilliseconds;
    }

    [Conditional("PROFILE")]
    public static void VideoBufferAlloc(int bytes)
    {
        Interlocked.Add(ref binkAlloc, bytes);
    }

    [Conditional("PROFILE")]
    public static void VideoBufferFree(int bytes)
    {
        Interlocked.Add(ref binkAlloc, -bytes);
    }

    [Conditional("PROFILE")]
    public static void SetPasses(params string[] passes)
    {
        passTimings = new double[passes.Length];
        Passes = passes;
    }

    [Conditional("PROFILE")]
    internal static void BatchFlushed(SpriteBatchItem spriteBatchItem)
    {
        // Requires Game to be set before the first flush.
        var coordinates = Game.Platform.GraphicsDevice.CoordinateSystem;

        var coordinateRectangle = new RectangleF(coordinates.X, coordinates.Y, coordinates.Width, coordinates.Height);

        var vertices = spriteBatchItem.VertexArray;

        // Vertices come in quads of four, and i stops once i + 3 is no longer below CurrentVertex,
        // so a trailing partial quad is skipped. Each quad is split into triangles (0,1,2) and
        // (0,2,3), with corners clamped to the coordinate rectangle so off-screen parts add
        // nothing: a 10 by 10 quad fully inside adds 50 + 50 = 100.
        for(var i = 0; i < spriteBatchItem.CurrentVertex - 3; i += 4)
        {
            var pixelsForTriangle1 =
                MathHelper.Square(
                    MathHelper.Clamp(vertices[i].Position, coordinateRectangle),
                    MathHelper.Clamp(vertices[i + 1].Position, coordinateRectangle),
                    MathHelper.Clamp(vertices[i + 2].Position, coordinateRectangle));
            var pixelsForTriangle2 =
                MathHelper.Square(
                    MathHelper.Clamp(vertices[i].Position, coordinateRectangle),
                    MathHelper.Clamp(vertices[i + 2].Position, coordinateRectangle),
                    MathHelper.Clamp(vertices[i + 3].Position, coordinateRectangle));
            currentDrawnPixels += pixelsForTriangle1 + pixelsForTriangle2;
        }
    }

    [Conditional("PROFILE")]
    public static void ContentManagerLoad(string tag)
    {
        // Tags are kept unique, so an unload removes the only entry.
        if (!_loadedContentManagers.Contains(tag))
        {
            _loadedContentManagers.Add(tag);
        }
    }
    [Conditional("PROFILE")]
    public static void ContentManagerUnload(string tag)
    {
        _loadedContentManagers.Remove(tag);
    }

}
