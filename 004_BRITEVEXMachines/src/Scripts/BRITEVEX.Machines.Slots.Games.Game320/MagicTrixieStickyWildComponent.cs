/*
 * Adds sticky Jokers during free spins. On start, it records which reel values turn into sticky
 * wilds, hooks two state-machine events and caches the Joker animation duration. When a free-spin
 * request is triggered, it creates a sticky Joker at each winning-line position that holds one of
 * those values and has no sticky Joker yet. The new Jokers are animated together for the cached
 * duration. On free-spin recovery, a sticky Joker is created at every restored index. Both hooks
 * are removed in `OnStop`.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Evtero;
    using Evtero.Entities;
    using Evtero.Events;
    using Evtero.Scene;

    using ReelsEngine.BaseGame;
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.BaseGame.StateMachine.States;
    using ReelsEngine.Components;

    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

    using Transition = Evtero.States.AbstractTransition;

    internal class MagicTrixieStickyWildComponent : StickyWildComponent
    {
        /// <summary>
        /// The values that become sticky wilds are filled in `OnStart`, so the list is empty until
        /// the component starts.
        /// </summary>
        private readonly List<int> _scattersToStickyWilds = new List<int>(); 
        private int _wildDuration;

        protected override void OnStart()
        {
            base.OnStart();
            this._scattersToStickyWilds.Add(0);
            this._scattersToStickyWilds.Add(28);
            this._scattersToStickyWilds.Add(14);
            this._scattersToStickyWilds.Add(30);
            this.GameEnvironment.GameStateMachine.FreeSpinRecovery.ParamedEntering += this.FreeSpinRecoveryOnParamedEntering;
            this.GameEnvironment.GameStateMachine.FreeSpinToMakeRequest.Triggered += FreeSpinToMakeRequestOnTriggered;
            var sceneObject = GameEnvironment.IconModel.Icon(0, (int)ReelIcons.Joker, true);
           // The duration is truncated to an int, so any fractional part is dropped.
           this._wildDuration = (int)sceneObject.Actions[(FastString)string.Empty].Duration;
        }

       

        /// <summary>
        /// The handler returns to the event source at the await. The animations are stopped later,
        /// once the wait ends.
        /// </summary>
        private async void FreeSpinToMakeRequestOnTriggered(Event @event)
        {
            var entities = new List<Entity>();
            var viewReels = this.GameEnvironment.GameStateMachine.FreeSpin.CurrentResponse.ViewReels;
            var lines = this.GameEnvironment.GameStateMachine.FreeSpin.CurrentResponse.WinLines;
            foreach (Line line in lines)
            {
                foreach (var winIcon in line.IconsIndexes)
                {
                    // The icon index is split using the view-reel count. With 5 reels, index 12
                    // gives reel 12 % 5 = 2 and row 12 / 5 = 2.
                    int reel = winIcon % viewReels.Count;
                    int icon = winIcon / viewReels.Count;
                    // A position that already holds a sticky Joker is skipped, so an icon shared
                    // by several winning lines is not given a second entity.
                    if  (_scattersToStickyWilds.Contains(viewReels[reel][icon]) && this.GameEnvironment.ReelEngine.GetStickyIconEntity(reel, icon, (int)ReelIcons.Joker) == null)
                    {
                        var newEntity = this.GameEnvironment.ReelEngine.CreateStickyIconEntity(reel, icon, (int) ReelIcons.Joker);
                        // New Jokers stay hidden while the lines are scanned. They are then shown
                        // and animated together in the loop below.
                        this.GameEnvironment.ReelEngine.SetVisible(newEntity, false);
                        entities.Add(newEntity);
                    }
                }

            }

            if (entities.Count > 0)
            {
                foreach (var entity in entities)
                {
                    this.GameEnvironment.ReelEngine.SetVisible(entity, true);
                    this.GameEnvironment.ReelEngine.StartAnimation(entity, (FastString)string.Empty);
                }

                await GameTimer.Wait(this._wildDuration);
                foreach (var entity in entities)
                {
                    this.GameEnvironment.ReelEngine.StopAnimation(entity, (FastString)string.Empty);
                }
            }

        }

        protected override void OnStop()
        {
            // Unhooked in the reverse of `OnStart`, before the base stops.
            this.GameEnvironment.GameStateMachine.FreeSpinRecovery.ParamedEntering -= this.FreeSpinRecoveryOnParamedEntering;
            this.GameEnvironment.GameStateMachine.FreeSpinToMakeRequest.Triggered -= this.FreeSpinToMakeRequestOnTriggered;
            base.OnStop();
        }

        private void FreeSpinRecoveryOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.RestoredIconsIndexes != null)
            {
                var restored = current.RestoredIconsIndexes.Select(Convert.ToInt32).ToList();
                foreach (var index in restored)
                {
                    // Here `reel` holds the row and `icon` holds the column, and the create call
                    // takes them swapped. With 5 columns, index 7 gives row 1 and column 2, so the
                    // Joker is created at column 2, row 1. This matches the split used for winning
                    // lines.
                    var reel = index / Params.SlotColumns;
                    var icon = index % Params.SlotColumns;
                    this.GameEnvironment.ReelEngine.CreateStickyIconEntity(icon, reel, (int) ReelIcons.Joker);
                }

            }
        }
    }
}
