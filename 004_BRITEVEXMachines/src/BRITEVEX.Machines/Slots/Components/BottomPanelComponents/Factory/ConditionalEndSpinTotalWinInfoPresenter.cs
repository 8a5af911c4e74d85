/*
 * Puts the base end-of-spin total-win update behind a condition. At each end of spin a new
 * condition command is built, and the command decides whether the base update runs.
 */
using System;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class ConditionalEndSpinTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
        private readonly Func<ICommandWithResult<bool>> _endSpinConditionFactory;

        public ConditionalEndSpinTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider, IFramePulse framePulse, BetManager betManager, Func<ICommandWithResult<bool>> endSpinConditionFactory)
            : base(infoBlock, reelStateProvider, framePulse, betManager)
        {
            _endSpinConditionFactory = endSpinConditionFactory;
        }

        protected override void OnEndSpins()
        {
            // The factory is called every time, so each end of spin gets a fresh condition
            // instance. The base update is passed as the action of the conditional command.
            new ConditionalRunActionCommand(_endSpinConditionFactory(), null, () => base.OnEndSpins()).Execute();
        }
    }
}
