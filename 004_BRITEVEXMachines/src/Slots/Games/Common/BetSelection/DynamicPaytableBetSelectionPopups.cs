/*
 * Bet selection popup whose dynamic text items are the "item_txt_{0}" children of the
 * "dynamic_txt" node. They are collected once during initialization and returned to the base class
 * on request. A click plays the base animation and then waits for the clicked button's state
 * machine to reach a result state.
 */
using Autofac.Core;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.View;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Versioning;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.UI;
using BRITEVEX.SlotEventDispatcher;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    /// <summary>
    /// Dynamic paytable, indexes
    /// </summary>
    [MachinesSceneResource]
    internal class SeparateTextItemsBetSelectionPopup : DynamicPaytableBetSelectionPopup
    {
        private ContainerNode[] _dynamicTextItems;

        public SeparateTextItemsBetSelectionPopup(ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _dynamicTextItems = _sceneObject
                   .BfSearch<ContainerNode>("dynamic_txt")
                   .GetAllChildByPattern<ContainerNode>("item_txt_{0}")
                   .ToArrayOrSelf();
        }

        protected override ContainerNode[] GetItemsThatHaveDynamicText()
        {
            return _dynamicTextItems;
        }

        protected override AbstractIntervalAction GetItemClickAnimation(int index, int selectionNumber)
        {
            string stateName = index == selectionNumber ? "win" : "dim";

            // The lambda defers reading Buttons[index] until the wait action asks for the state
            // machine, not when this animation is built.
            StateMachineSource sourceToSelectedItem = new StateMachineSource(()
                                                                             => Buttons[index].StateMachine);

            // The series runs the base click animation to the end before the state wait starts:
            // with index 2 and selectionNumber 2 it waits for "win", with index 0 it waits for
            // "dim".
            return new SeriesAction(base.GetItemClickAnimation(index, selectionNumber),
                                    new WaitStateAction(stateName, sourceToSelectedItem));
        }
    }
}
