/*
 * Hands out sound scene objects: stop sounds for all reels or for one reel, start-spin, win and
 * acceleration sounds, and anticipator sounds chosen by reel and anticipator index.
 */
using Evtero.Scene;

namespace ReelsEngine
{
    public interface IReelSoundModel
    {
        BaseSoundSceneObject[] GetStopReelSounds();
        BaseSoundSceneObject GetStopReelSound(int reel);
        BaseSoundSceneObject GetStartSpinSound();
        BaseSoundSceneObject GetWinSound();
        
        BaseSoundSceneObject GetAnticipatorSound(int reel, int anticipator);
        BaseSoundSceneObject GetReelAccelerationSound();
    }
}
