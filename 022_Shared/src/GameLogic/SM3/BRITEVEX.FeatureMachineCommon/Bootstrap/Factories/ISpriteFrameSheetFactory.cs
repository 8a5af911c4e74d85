/*
 * Creates a SpriteFrameSheet from a Stream of sheet data.
 */
using System.IO;
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Bootstrap.Factories
{
    public interface ISpriteFrameSheetFactory
    {
        SpriteFrameSheet Create(Stream stream);
    }
}
