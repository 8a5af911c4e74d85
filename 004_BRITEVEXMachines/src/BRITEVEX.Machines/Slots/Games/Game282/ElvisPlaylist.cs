/*
 * Plays randomly chosen regular spin songs one after another and controls the free spins music.
 * The constructor picks a first song and subscribes to its end. When it ends, the next song is
 * picked and resubscribed, and it starts only if Play was the last call. Playback is driven by
 * events posted to the state machine of each song's grandparent scene object. The public methods
 * wrap this in FuncActions for action plans.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using System;

namespace BRITEVEX.Machines.Slots.Games.Game282
{
    public class ElvisPlaylist
    {
        private const int SongCount = 5;
        private BaseSoundSceneObject[] regularSpinSongs;
        private readonly Random random;
        private BaseSoundSceneObject currentSong;
        private BaseSoundSceneObject freeSpinsStackSound;
        private BaseSoundSceneObject freeSpinsSong;

        private bool _startNextSongOnPlayingFinished;

        public ElvisPlaylist(SceneObject parentObject)
        {
            regularSpinSongs = new BaseSoundSceneObject[SongCount];
            for (int i = 0; i < SongCount; i++)
            {
                // Expects scene objects song_0 to song_4, each holding at least one sound object,
                // because [0] is read without a check.
                regularSpinSongs[i] = parentObject.FindById<SceneObject>(string.Format("song_{0}", i)).FindByType<BaseSoundSceneObject>()[0];
            }
            freeSpinsStackSound = parentObject.FindById<SceneObject>("free_spins_stack_sound").FindByType<BaseSoundSceneObject>()[0];
            freeSpinsSong = parentObject.FindById<SceneObject>("reels_free_spin").FindByType<BaseSoundSceneObject>()[0];
            random = new Random();
            currentSong = GetNextSong();
            SubscribeSong(currentSong);
        }

        private void SubscribeSong(BaseSoundSceneObject song)
        {
            song.Player.PlayingFinished += OnSongPlayingFinished;
        }

        private void UnsubscribeSong(BaseSoundSceneObject song)
        {
            song.Player.PlayingFinished -= OnSongPlayingFinished;
        }

        /// <summary>
        /// The handler moves to the new song even while paused. The next Play then starts a
        /// different track.
        /// </summary>
        private void OnSongPlayingFinished()
        {
            UnsubscribeSong(currentSong);
            currentSong = GetNextSong();
            SubscribeSong(currentSong);
            // Pause and FadeStop clear this flag, so a song that finishes after either of them
            // does not start the next one.
            if (_startNextSongOnPlayingFinished)
            {
                Play();
            }
        }

        private BaseSoundSceneObject GetNextSong()
        {
            // The upper bound is exclusive, so indices run from 0 to 4, and the same song can be
            // picked twice in a row.
            return regularSpinSongs[random.Next(0, SongCount)];
        }

        private void Play()
        {
            // Setting the flag before posting keeps the playlist going when this song ends.
            _startNextSongOnPlayingFinished = true;
            currentSong.SceneParent.SceneParent.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("play")));
        }

        private void Pause()
        {
            _startNextSongOnPlayingFinished = false;
            currentSong.SceneParent.SceneParent.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("pause")));
        }

        private void FadeStop()
        {
            _startNextSongOnPlayingFinished = false;
            currentSong.SceneParent.SceneParent.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("fade_out")));
        }

        private void PlayFreeSpinsSound()
        {
            freeSpinsSong.SceneParent.SceneParent.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("sound")));
        }

        private void PauseFreeSpinsSound()
        {
            freeSpinsSong.SceneParent.SceneParent.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("pause")));
        }

        public AbstractIntervalAction GetPlayAction()
        {
            return new FuncAction(Play, true);
        }

        public AbstractIntervalAction GetFadeStopAction()
        {
            return new FuncAction(FadeStop, true);
        }

        public AbstractIntervalAction GetPauseAction()
        {
            return new FuncAction(Pause, true);
        }

        /// <summary>
        /// Pauses the regular music and plays the stack sound directly on its sound object, not
        /// through a state machine event.
        /// </summary>
        public AbstractIntervalAction GetFreeSpinsStackAction()
        {
            return new FuncAction(() =>
            {
                Pause();
                freeSpinsStackSound.Play();
            }, true);
        }

        public AbstractIntervalAction GetFreeSpinsPlayAction()
        {
            return new FuncAction(PlayFreeSpinsSound, true);
        }

        public AbstractIntervalAction GetFreeSpinsPauseAction()
        {
            return new FuncAction(PauseFreeSpinsSound, true);
        }
    }
}
