/*
 * Runs a command that produces icon texts and, when it yields at least one entry, applies them
 * through ChangeIconTextCommand on the given icon model.
 */
using System.Collections.Generic;
using Linq.Extras;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon
{
    public class ChangeIconTextAggregatorCommand : ICommand
    {
        private readonly ICommandWithResult<IReadOnlyList<IconTextDto>> _sourceCommand;
        private readonly IIconModel _iconModel;

        public ChangeIconTextAggregatorCommand(ICommandWithResult<IReadOnlyList<IconTextDto>> sourceCommand, IIconModel iconModel)
        {
            _sourceCommand = sourceCommand;
            _iconModel = iconModel;
        }

        public void Execute()
        {
            // Executes the source command now, so the texts are rebuilt on each Execute of this
            // aggregator.
            var iconTextDtos = _sourceCommand.GetCommandResult();

            // A null or empty result leaves every icon's text untouched.
            if (!iconTextDtos.IsNullOrEmpty())
            {
                new ChangeIconTextCommand(iconTextDtos, _iconModel).Execute();
            }
        }
    }
}
