/*
 * Anticipator stop sounds are looked up by the name format stop_reel_{0}_anticipator_0, one per
 * slot column from Params.SlotColumns.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
    internal class LoveBoatReelSoundModelComponent : ReelSoundModelComponent
    {
        private const string StopAnticipatorFormat = "stop_reel_{0}_anticipator_0";

        protected override BaseSoundSceneObject[] GetAnticipatorSounds(SceneObject soundScene)
        {
            return GetSounds(soundScene, StopAnticipatorFormat, Params.SlotColumns);
        }
    }
}
