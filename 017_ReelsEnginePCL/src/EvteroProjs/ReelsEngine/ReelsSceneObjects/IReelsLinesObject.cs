/*
 * Exposes a mutable list of ColoringLine objects to be drawn.
 */
using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine.Lines;

namespace ReelsEngine.ReelsSceneObjects
{
    public interface IReelsLinesObject
    {
        List<ColoringLine> DrawableLines { get; }
    }
}
