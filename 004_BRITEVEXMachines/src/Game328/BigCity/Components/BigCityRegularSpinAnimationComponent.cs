/*
 * Builds the win-line animations this game plays after a spin, replacing the base component's
 * choices with no-win-line actions: one for ordinary spins and one for auto spins. The free-spins
 * sound is looked up once at start and reused by every auto-spin animation.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Components;
using ReelsEngine.Sound;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    class BigCityRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private BaseSoundSceneObject _fsSound;

        protected override void OnStart()
        {
            base.OnStart();
            // Cached here so each auto-spin animation gets the same sound object instead of
            // searching the root scene on every spin.
            _fsSound = SlotSceneHelper.GetFreeSpinsSound(GameEnvironment.RootScene);
        }

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            // A new action is built on every call from this response's shown reels and win lines,
            // using the regular spin config and the regular sound model's win sound.
            return new RegularSpinNoWinLineAction(GameEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
                GetRegularSpinConfig(), "repeated", Params.WildIcons, GetRegularSoundModel().GetWinSound());
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            return new AutoSpinNoWinLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig, 
                soundModelFactory.Invoke().GetWinSound(), _fsSound);
        }
    }
}
