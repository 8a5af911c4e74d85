/*
 * During initialization, reads the reel engine, line model, line renderer, activators, wild and
 * scatter icons, slot state and sound models from the game environment. It uses them to build a
 * TigerActionPlanBuilder and stores that builder back on the environment. The icon lists come from
 * the fixed ids 0 to 16. Icon 3 alone is the rotated, spring and teleport-source icon. Teleport
 * targets and drop-down icons exclude 2 and 3. Non-animated icons exclude 3, 14, 15 and 16. The
 * builder receives whatever the environment properties hold when this method runs.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine.Steps;

namespace BRITEVEX.Machines.Slots.Games.Game288
{
    public class TigerActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        /// <summary>
        /// Full set of icon ids (17 values). The lists below are made by subtracting from it.
        /// </summary>
        private readonly List<int> _allIcons = new List<int>
        {
            0,
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            9,
            10,
            11,
            12,
            13,
            14,
            15,
            16
        };

        protected override void OnInitialize()
        {
            var envir = GameEnvironment;
            var re = GameEnvironment.ReelEngine;
            var lm = GameEnvironment.LineModel;
            var ro = GameEnvironment.LineRenderObject;
            FastString freespinGroupName = "";
            var ap = GameEnvironment.AnticipatorActivator;
            var wa = GameEnvironment.WildActivator;
            var fa = GameEnvironment.FeatureActivator;
            var wildIcons = Params.WildIcons;
            var scIcons = Params.ScatterIcons;
            var wildEnumerator = new BaseWildEnumerator(1);
            var slotState = GameEnvironment.SlotState;
            var rss = GameEnvironment.RegularSpinSoundModel;
            var fss = GameEnvironment.FreeSpinSoundModel;
            var rotatedIcons = new List<int>() {3};
            var springIcons = new List<int>() {3};
            var teleportFrom = new List<int>() {3};
            // Except also drops duplicates, leaving 0, 1 and 4 through 16, which is 15 ids.
            // dropDownIcons below gets the same set as a separate list.
            var teleportTo = _allIcons.Except(new List<int> {2, 3}).ToList();
            // Leaves 0 through 2 and 4 through 13, which is 13 ids.
            var nonAnimatedIcons = _allIcons.Except(new List<int> {3, 14, 15, 16}).ToList();
            var dropDownIcons = _allIcons.Except(new List<int> {2, 3}).ToList();

            // Arguments are positional, and several of them are List<int>. Swapping two of the
            // lists would still compile, so keep this order matched to the constructor.
            envir.ActionPlanBuilder = new TigerActionPlanBuilder(re,
                                                                 lm,
                                                                 ro,
                                                                 freespinGroupName,
                                                                 ap,
                                                                 wa,
                                                                 fa,
                                                                 wildIcons,
                                                                 scIcons,
                                                                 wildEnumerator,
                                                                 slotState,
                                                                 rss,
                                                                 fss,
                                                                 rotatedIcons,
                                                                 springIcons,
                                                                 teleportFrom,
                                                                 teleportTo,
                                                                 nonAnimatedIcons,
                                                                 dropDownIcons);
        }
    }
}
