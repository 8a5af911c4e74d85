/*
 * Builds the game's symbol icon model through the base constructor, then immediately rebuilds the
 * animation actions of icon 18, the Tinkerbell wild, so sticky wild entities have play, hide and
 * repeated actions to start.
 */
using Evtero.Scene;
using Evtero.Stateful;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanSymbolIconModel : SymbolIconModel
    {
        public PeterPanSymbolIconModel(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention
             , IList<Symbol> superSymbols, params FastString[] animationNames)
            : base(iconsScene, soundsScene, 40, nameConvention, superSymbols, animationNames)
        {
            PrepareTinkerbellWildIcon();
        }

        void PrepareTinkerbellWildIcon()
        {
            // The icon's existing actions are cleared. Play and hide are each rebuilt as the
            // parallel collection of that state's actions, and repeated becomes a RepeatAction
            // over the default collection. The activator starts exactly these three names.
            var tinkerbellWild = Icon(0, 18, true);
            tinkerbellWild.Actions.Clear();
            foreach (var action in new[] { "play", "hide" })
            {
                var playAction = tinkerbellWild.CollectParallelAction(action);
                tinkerbellWild.Actions.Add(action, playAction);
            }
            {
                var playAction = tinkerbellWild.CollectParallelAction("default");
                tinkerbellWild.Actions.Remove("repeated");
                tinkerbellWild.Actions.Add("repeated", new RepeatAction(playAction));
            }
        }
    }
}
