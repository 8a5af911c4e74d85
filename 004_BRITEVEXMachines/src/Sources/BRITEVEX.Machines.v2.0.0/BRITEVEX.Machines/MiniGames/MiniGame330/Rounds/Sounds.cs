/*
 * Loads the sound scene and caches its background, item, total win and singing sound objects so
 * rounds can switch their states; the properties stay null until OnInitialize has run.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame330.Rounds
{
    internal class Sounds : SceneBase
    {
        public SceneObject BgSound { get; private set; }
        public SceneObject ItemSound { get; private set; }
        public SceneObject TotalWinSound { get; private set; }
        public SceneObject ChefSound { get; private set; }

        protected override string ScenePath
        {
            get { return "bonus/round/sounds.object"; }
        }

        protected override void OnInitialize()
        {
            BgSound = Scene.ById("sound_bg");
            ItemSound = Scene.ById("sound_item");
            TotalWinSound = Scene.ById("sound_totalwin");
            ChefSound = Scene.ById("sound_singing");
        }
    }
}
