/*
 * Builds the regular and free-spin reel sound models from the game's sound scene and stores them
 * on GameEnvironment. Both share the same three paying-scatter sounds, looked up by name. The
 * free-spin model gets an empty spin sound name and its own stop sound.
 */
using System.Collections.Generic;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game277
{
    public class QueenDesertReelSoundModelComponent : AlternatingReelSoundModelComponent
    {
        #region Methods

        protected override void OnInitialize()
        {
            SceneObject soundsScene = GameEnvironment.Sounds;

            var otherSounds = new Dictionary<string, BaseSoundSceneObject>() { 
                {"paying_scatter_trnsition", GetSoundByName (soundsScene, "paying_scatter_trnsition")},
                {"paying_scatter_bg_music", GetSoundByName (soundsScene, "paying_scatter_bg_music")},
                {"pay_scatter_on_click", GetSoundByName (soundsScene, "pay_scatter_on_click")},
            };
            GameEnvironment.RegularSpinSoundModel = CreateAltSoundModel(soundsScene, "reels_spin", "spin_stop", otherSounds);
            GameEnvironment.FreeSpinSoundModel = CreateAltSoundModel(soundsScene, "", "free_spins_stop", otherSounds);
        }

        #endregion
    }
}
