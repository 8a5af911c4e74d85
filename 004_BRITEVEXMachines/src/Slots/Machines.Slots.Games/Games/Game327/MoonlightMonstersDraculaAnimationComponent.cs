/*
 * Plays the dracula creature's wild-bat sequence during free spins. Wild cell ids from the spin
 * response are kept only where the reel symbol is not already a wild icon, then split into batches
 * of at most three; in each batch the three bat objects fly to their cells at the same time, and
 * then the cells turn static. OnFreeSpinStart attaches the scene and records the slot_start frame,
 * whose position offsets every bat and placeholder, so it must run before BuildAnimation.
 * Placeholders stay in the shared Placeholders array between spins, and HideAnimation and
 * OnFreeSpinEnd reset and detach them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class MoonlightMonstersDraculaAnimationComponent : MoonlightMonstersCreatureAnimationComponent
    {
        /// <summary>
        /// One bat per batch slot, so batches are capped at three to keep index k in
        /// CollectBatActions inside these arrays.
        /// </summary>
        private SceneObject[] _bats;
        private SceneObject _flyingBatsRT;
        private SceneObject _wildAnim;
        private SceneObject[] _batShowAnim;
        private RenderTargetSceneObject _hideRT;
        /// <summary>
        /// Set in OnFreeSpinStart from the root scene; its position turns placeholder-relative
        /// positions into frame positions.
        /// </summary>
        private SceneObjectModel _iconFrameStart;

        protected override string SceneName => "wild_dracula.object";

        protected override string CreatureName => "dracula";

        protected override void OnInitialize()
        {
            InitWildObjects();
        }

        internal override void OnFreeSpinStart(SpinResponseEx response)
        {
            // An attached scene means this free-spin session already started, so attaching and the
            // lookups below are skipped.
            if (Scene.SceneParent != null)
            {
                return;
            }
            Container.AddChild(Scene);

            _iconFrameStart = GameEnvironment.RootScene.BFSearch<SceneObject>("slot_start").Model;

            Creature.PostStateMachineEvent("idle");
            // The welcome sound plays only when the remaining count equals total minus gift spins,
            // e.g. total 10 and gift 2 with 8 remaining.
            if (response.FreeSpins.Count == response.TotalFreeSpins - response.TotalGiftFreeSpins)
            {
                WelcomeSound.PostStateMachineEvent("on");
            }
        }

        internal override void OnFreeSpinEnd(SpinResponseEx response)
        {
            // Lets a repeated end, or one with no matching start, do nothing.
            if (Scene.SceneParent == null)
            {
                return;
            }
            foreach (var placeholder in Placeholders.Where(p => p != null))
            {
                placeholder.ToDefault();
            }

            WelcomeSound.PostStateMachineEvent("off");
            Container.RemoveChild(Scene);
        }

        protected override void InitWildObjects()
        {
            base.InitWildObjects();
            _bats = new SceneObject[3];
            _batShowAnim = new SceneObject[3];
            for (var i = 0; i < 3; i++)
            {
                _bats[i] = Scene.BFSearch<SceneObject>($"bat_{i}");
                _batShowAnim[i] = Scene.BFSearch<SceneObject>($"bat_icon_{i}");
            }

            _flyingBatsRT = Scene.BFSearch<SceneObject>("cycle_anim");
            _wildAnim = Scene.BFSearch<SceneObject>("wild_bat");
            _hideRT = Scene.BFSearch<RenderTargetSceneObject>("wild_bat_rt");
        }

        internal override AbstractIntervalAction BuildAnimation(SpinResponseEx response)
        {
            if (response.WildIconInfo == null ||
                response.WildIconInfo.wildIconQuantity == 0 ||
                response.WildIconInfo.wildIds == null)
            {
                return new EmptyAction();
            }

            // Ids are row-major cell indexes, with column id % SlotColumns and row id /
            // SlotColumns, so with five columns id 7 is column 2, row 1; cells already showing a
            // wild symbol need no bat.
            var normalWildIds = response.WildIconInfo.wildIds
                .Where(p => !Params.WildIcons.Contains(response.ViewReels[p % Params.SlotColumns][p / Params.SlotColumns]))
                .ToArray();

            if (normalWildIds.Length == 0)
            {
                return new EmptyAction();
            }

            var list = new List<AbstractIntervalAction>();
            list.Add(new FuncAction(() =>
            {
                Creature.PostStateMachineEvent("anim");
            }));

            // The delay length is read when the action is built, not when it runs.
            list.Add(new DelayAction(Creature.FindStateDuration("anim")));

            // Seven ids give batches of 3, 3 and 1, each starting after the previous one ends; the
            // do-while cannot see an empty array because that case returned above.
            var batch = normalWildIds.Take(3);
            do
            {
                list.Add(BuildBatchAction(batch));

                normalWildIds = normalWildIds.Skip(3).ToArray();
                batch = normalWildIds.Take(3);
            }
            while (normalWildIds.Length > 0);

            return new SeriesAction(list);
        }

        internal override AbstractIntervalAction HideAnimation(SpinResponseEx response)
        {
            if (response.WildIconInfo == null ||
                response.WildIconInfo.wildIconQuantity == 0 ||
                response.WildIconInfo.wildIds == null ||
                Placeholders.All(p => p == null))
            {
                return new EmptyAction();
            }
            // Same filter as BuildAnimation, so it hides the placeholders that animation created.
            var normalWildIds = response.WildIconInfo.wildIds.Where(p => !Params.WildIcons.Contains(response.ViewReels[p % Params.SlotColumns][p / Params.SlotColumns])).ToArray();
            var list = new List<AbstractIntervalAction>();
            list.AddRange(normalWildIds.Select(p => new FuncAction(() =>
            {
                Placeholders[p].Hide();
            })));

            // Runs alongside the per-cell hides: the wild animation plays hide, returns to
            // default, then the placeholders are cleared.
            list.Add(new SeriesAction(new FuncAction(() =>
            {
                _wildAnim.PostStateMachineEvent("hide");
            })
            , new DelayAction(_wildAnim.FindStateDuration("hide"))
            , new FuncAction(() =>
            {
                _wildAnim.PostStateMachineEvent("default");
            })
            , CollectClearActions(normalWildIds)));

            var action = new ParallelAction(list);

            return action;
        }

        private AbstractIntervalAction BuildBatchAction(IEnumerable<int> batch)
        {
            // Turned into an array once so both collectors get the same ids.
            var batchArray = batch.ToArray();
            var list = new List<AbstractIntervalAction>
            {
                CollectBatActions(batchArray),
                new FuncAction(() =>
                {
                    // Resets the flying-bats object after every bat in the batch has landed,
                    // before the inherited static actions run.
                    _flyingBatsRT.PostStateMachineEvent("default");
                }),
                CollectStaticActions(batchArray)
            };
            return new SeriesAction(list);
        }

        private AbstractIntervalAction CollectBatActions(IEnumerable<int> batch)
        {
            var list = new List<AbstractIntervalAction>();
            list.Add(new FuncAction(() =>
            {
                _flyingBatsRT.PostStateMachineEvent("render");
            }));
            var batchArray = batch.ToArray();
            for (var i = 0; i < batchArray.Length; i++)
            {
                var j = batchArray[i];
                // Placeholders are created or reused and attached while the action is built, so
                // they exist before any step of the series runs.
                Placeholders[j] = Placeholders[j] ?? CreatePlaceholder(j);
                if (Placeholders[j].SceneParent == null)
                {
                    Lines.AddChild(Placeholders[j]);
                }
                // The for-loop variable is shared by all closures, so k keeps this iteration's bat
                // slot; j is already new on each iteration.
                var k = i;
                // Column then row, e.g. id 7 with five columns gives anim_2_1.
                var stateName = $"anim_{j % Params.SlotColumns}_{j / Params.SlotColumns}";
                list.Add(new SeriesAction(
                    new FuncAction(() =>
                    {
                        _batShowAnim[k].Model.Position = Placeholders[j].Model.Position + _iconFrameStart.Position;
                    })
                    , new FuncAction(() =>
                    {
                        _bats[k].PostStateMachineEvent(stateName);
                    })
                    , new DelayAction(_bats[k].FindStateDuration(stateName))
                    , new FuncAction(() =>
                    {
                        _batShowAnim[k].PostStateMachineEvent("show");
                    })
                    , new DelayAction(_batShowAnim[k].FindStateDuration("show"))
                    , new FuncAction(() =>
                    {
                        _batShowAnim[k].PostStateMachineEvent("default");
                        // ToStatic runs only after the show animation's delay has passed.
                        Placeholders[j].ToStatic();
                    })
                ));
            }
            return new ParallelAction(list);
        }

        private AbstractIntervalAction CollectClearActions(IEnumerable<int> batch)
        {
            // Null placeholders are filtered out at build time, so ids without one add no step.
            return new ParallelAction(batch.Where(p => Placeholders[p] != null).Select(i => new FuncAction(() =>
            {
                Placeholders[i].ToDefault();
                Lines.RemoveChild(Placeholders[i]);
            })).Cast<AbstractIntervalAction>().ToList());
        }

        private MoonlightMonstersWildObject CreatePlaceholder(int i)
        {
            // The position is column times symbol width and row times symbol height, e.g. id 7
            // with five columns and 200x180 symbols gives (400, 180).
            return new BatSceneObject(Scene.Game, Scene.ContentManager, i, new Vector2D(
                i % Params.SlotColumns * GameEnvironment.ReelConfig.SymbolSize.X,
                i / Params.SlotColumns * GameEnvironment.ReelConfig.SymbolSize.Y), _iconFrameStart.Position, _hideRT, Sprite.FindByType<SpriteSceneObject>()[0]) {DrawOrder = -1}; // create new animation
        }
    }
}
