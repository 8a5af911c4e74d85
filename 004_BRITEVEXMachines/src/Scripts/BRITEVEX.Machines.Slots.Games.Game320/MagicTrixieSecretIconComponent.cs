/*
 * Builds the reveal animation for reel values above 16. `Animation` scans the response's view
 * reels. For each such value it picks an icon to display during the reveal and a final icon to
 * leave behind, using `GetScatterState` or an offset. Each entity's drawable is switched at once,
 * and a start-animation step is queued. The returned sequence then runs a fixed order of steps. If
 * no such value exists, an empty action is returned. `OnStart` must run first so the reveal sound
 * is loaded.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System;
    using System.Collections.Generic;

    using Evtero;
    using Evtero.Actions;
    using Evtero.Entities;
    using Evtero.Scene;

    
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using ReelsEngine.Components;

    using Core.Controllers.Infra.Events;

    using BRITEVEX.Machines.Controllers.Events;
    using BRITEVEX.Machines.Networking.Client;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;

    internal class MagicTrixieSecretIconComponent : SlotComponentBase
    {
        private readonly MachinesEventAggregator _eventAggregator;
        private BaseSoundSceneObject _secretIconSound;

        public MagicTrixieSecretIconComponent(MachinesEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        protected override void OnStart()
        {
            // The sound attached to icon 13 is fetched once and reused for every reveal.
            this._secretIconSound = GameEnvironment.IconModel.GetIconSound(13);
        }

        /// <summary>
        /// The pairs in `replacedEntities` keep each entity with its final icon, so the last step
        /// can swap them back after the animation.
        /// </summary>
        public AbstractIntervalAction Animation(SpinResponseEx response)
        {
            float durationStop = 0;
            List<AbstractIntervalAction> animationList = new List<AbstractIntervalAction>();
            List<Tuple<Entity, int>> replacedEntities =new List<Tuple<Entity, int>>();
            bool hastScatterIcons = false;
            for (int reel = 0; reel < response.ViewReels.Count; reel++)
            {
                for (int icon = 0; icon < response.ViewReels[reel].Count; icon++)
                {
                    // Only values above 16 are treated as secret icons. All others are left
                    // untouched.
                    if (response.ViewReels[reel][icon] > 16)
                    {
                        hastScatterIcons = true;
                        int newIconId = 0;
                        int currentIcon = response.ViewReels[reel][icon];
                        var scatterState = MagicTrixieConstants.GetScatterState(currentIcon);

                        if (scatterState != ScatterIcons.None)
                         {
                             // Sticky-wild variants end as icon 0 and ordinary variants as icon 1.
                             // The two secret variants keep their own value for the reveal. The
                             // free-spin variants display a substitute icon instead.
                             switch (scatterState)
                             {
                                 case ScatterIcons.SecretStickyWild:
                                   newIconId = 0;
                                   break;
                                 case ScatterIcons.SecretOrdinary:
                                     newIconId = 1;
                                     break;
                                 case ScatterIcons.SecretFreeSpinsOrdinary:
                                     currentIcon = 29;
                                     newIconId = 1;
                                     break;
                                 case ScatterIcons.SecretFreeSpinsStickyWild:
                                     currentIcon = 28;
                                     newIconId = 0;
                                     break;
                                 case ScatterIcons.FreeSpinOrdinary:
                                     currentIcon = 1;
                                     newIconId = 1;
                                     break;
                                 case ScatterIcons.FreeSpinStickyWild:
                                     currentIcon = 0;
                                     newIconId = 0;
                                     break;

                             }
                         }
                         else
                        {
                            // A value above 16 with no scatter state ends as that value minus 15.
                            // For example, 20 becomes 5.
                            newIconId = currentIcon - 15;
                        }
                        var sceneObject = GameEnvironment.IconModel.Icon(0, currentIcon, true);
                        // This is overwritten on every match. The delay below therefore uses the
                        // default-animation duration of the last matched icon only.
                        durationStop = sceneObject.Actions[(FastString)string.Empty].Duration;
                        var entity = GameEnvironment.ReelEngine.GetStopedEntity(reel, icon);
                        // This swap happens while the plan is being built, before any action runs.
                        // The reveal icon is set as soon as `Animation` is called.
                        entity.AddComponent<int>(ComponentNames.DrawableIndex, currentIcon);
                        animationList.Add(new FuncAction(() =>
                        {
                            // The entity is declared inside the loop, so each queued action starts
                            // the animation of its own entity.
                            GameEnvironment.ReelEngine.StartAnimation(entity, (FastString)string.Empty);
                        }));
                       
                        replacedEntities.Add(new Tuple<Entity, int>(entity, newIconId));
                    }
                   
                }
            }

            // The step order is: lock the bottom panel and cheat area, start the sound, run all
            // reveals in parallel, wait, stop the animations and the sound, unlock, report the
            // win, then set the final icons.
            if (hastScatterIcons)
            {
                return new SequenceAction(
                    new FuncAction(this.DisableBottomPanel),
                    ActionPlans.Sounds.Play(this._secretIconSound),
                    new ParallelAction(animationList),
                    ActionPlans.Delay(durationStop),
                    new FuncAction(() =>
                    {
                        foreach (var entry in replacedEntities)
                        {
                            GameEnvironment.ReelEngine.StopAnimation(entry.Item1, (FastString)string.Empty);
                        }
                    }),
                    ActionPlans.Sounds.Stop(this._secretIconSound),
                    new FuncAction(this.EnableBottomPanel),
                    new FuncAction(
                        () =>
                        {
                            // The total-win block skips spins containing values above 16. This
                            // step is where the win amount is dispatched for those spins.
                            Parent.DispatchDivingEvent(new WinAmountEvent(response.WinAmount));
                        }),
                        new FuncAction(
                    () =>
                    {
                        foreach (var entry in replacedEntities)
                        {
                           // Re-adding `DrawableIndex` with the final id replaces the reveal icon
                           // set while the plan was built.
                           entry.Item1.AddComponent<int>(ComponentNames.DrawableIndex,entry.Item2);
                        }
                    })
                       );
            }

            return new EmptyAction();

        }

        /// <summary>
        /// Paired with `EnableBottomPanel` in the sequence, so the panel and cheat area are locked
        /// only while the reveal plays.
        /// </summary>
        private void DisableBottomPanel()
        {
            this._eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            this._eventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        private void EnableBottomPanel()
        {
            this._eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            this._eventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }
    }
}
