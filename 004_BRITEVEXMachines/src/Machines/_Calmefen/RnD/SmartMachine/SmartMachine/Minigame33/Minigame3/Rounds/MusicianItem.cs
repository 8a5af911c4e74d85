/*
 * Drives one musician object through the inactive, active and dimmed_active states, and switches
 * its music object between play and off.
 */
using Evtero.Scene;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame33.Rounds
{
    public class MusicianItem
    {
        private readonly SceneObject _musician;
        private readonly SceneObject _music;

        public MusicianItem(SceneObject musician, SceneObject music)
        {
            _musician = musician;
            _music = music;
        }

        public void GetOnStage()
        {
            _musician.ToState("inactive");
        }

        public void StartPlay()
        {
            _musician.ToState("active");
        }

        public void MoveBack()
        {
            _musician.ToState("dimmed_active");
        }

        public void SwitchMusicOff()
        {
            _music.ToState("off");
            // After the stop the music object is disposed, so this is the last call to make on it.
            _music.Dispose();
        }

        public void SwitchMusicOn()
        {
            _music.ToState("play");
        }
    }
}
