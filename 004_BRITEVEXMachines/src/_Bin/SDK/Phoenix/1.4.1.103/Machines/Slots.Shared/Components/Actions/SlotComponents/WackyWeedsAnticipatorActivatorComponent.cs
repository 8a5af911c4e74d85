/*
 * Shows a per-column anticipation icon and plays that column's sound while a reel is anticipating,
 * and hides the icon when anticipation stops. Setup happens once in the component: for each slot
 * column it moves the scene object named bonus_<i> under anim_icons_holder, places it at that
 * column's x offset, hides it, and collects the matching anticipator sound. The activator's Start
 * and Stop then index both lists by the reel number in the parameters.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game27
{
    /// <summary>
    /// Both lists are indexed by reel number, so they must hold one entry per column, in column
    /// order.
    /// </summary>
    class WackyWeedsAnticipatorActivator : IReelAnimationActivator
    {
        readonly List<SceneObject> _bonusIcons;
        readonly Vector2D _symbolSize;
        readonly List<BaseSoundSceneObject> _sounds;

        public ReelEngine Engine { get; set; }

        public WackyWeedsAnticipatorActivator(List<SceneObject> bonusIcons, Vector2D symbolSize, List<BaseSoundSceneObject> sounds)
        {
            _bonusIcons = bonusIcons;
            _symbolSize = symbolSize;
            _sounds = sounds;
        }

        public void Start(ReelsEngine.IReelActivatorParameters parameters)
        {
            var bonus = _bonusIcons[parameters.ReelNumber];
            // Only the y coordinate changes here; x stays at the column offset set during setup.
            // For example, with a symbol height of 150 and icon position 2, the icon moves to y =
            // 300.
            bonus.Model.Position = new Vector2D(_bonusIcons[parameters.ReelNumber].Model.Position.X, _symbolSize.Y*(parameters.IconPosition));
            bonus.Visible = true;
            // The "twink" event starts the icon's animation; Stop posts "default" before hiding
            // it.
            bonus.StateMachine.PostEvent(new ParamEvent<FastString>("twink"));
            var sound = _sounds[parameters.ReelNumber];
            sound.Play();
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            var bonus = _bonusIcons[parameters.ReelNumber];
            bonus.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
            bonus.Visible = false;
        }

        /// <summary>
        /// Always reports zero.
        /// </summary>
        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            return 0;
        }
    }

    class WackyWeedsAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            var holder = GameEnvironment.RootScene.BFSearch<SceneObject>("anim_icons_holder");
            var icons = GameEnvironment.Icons;
            var sounds = GameEnvironment.Sounds;
            var soundList = new List<BaseSoundSceneObject>();
            var bonusList = new List<SceneObject>();
            var symSize = GameEnvironment.ReelConfig.SymbolSize;
            // The loop index is both the column number and the list position, which ties bonus_<i>
            // and its sound to reel i.
            for (var i = 0; i < Params.SlotColumns; i++)
            {
                var bonus = icons.BFSearch<SceneObject>("bonus_" + i);
                // The icon is removed from its original parent before being added under the
                // holder, so it ends up under the holder only.
                bonus.SceneParent.RemoveChild(bonus);
                bonusList.Add(bonus);
                holder.AddChild(bonus);
                // For example, with a symbol width of 200, column 3 sits 600 units right of the
                // icon render origin. Its y is replaced each time Start runs.
                bonus.Model.Position = GameEnvironment.IconRenderObject.Model.Position +
                                          new Vector2D(symSize.X * i, 0);
                bonus.Visible = false;

                // For column 2 the node searched is stop_reel_2_anticipator_0. The first
                // BaseSoundSceneObject under that node is used.
                var sound = sounds.BFSearch<SceneObject>(string.Format("stop_reel_{0}_anticipator_0", i)).FindByType<BaseSoundSceneObject>()[0];
                soundList.Add(sound);
            }
            return new WackyWeedsAnticipatorActivator(bonusList, symSize, soundList);
        }
    }
}
