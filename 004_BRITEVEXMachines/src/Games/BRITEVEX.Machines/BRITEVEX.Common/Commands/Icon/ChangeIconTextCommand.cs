/*
 * Writes each entry's text onto the icon found by its reel index and icon id, once on the icon the
 * model returns with the flag set to true and once on the icon returned with it set to false.
 */
using System.Collections.Generic;
using Evtero.Ext.Utils;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon
{
    public class ChangeIconTextCommand : ICommand
    {
        private readonly IReadOnlyList<IconTextDto> _iconDtos;
        private readonly IIconModel _iconModel;

        public ChangeIconTextCommand(IReadOnlyList<IconTextDto> iconDtos, IIconModel iconModel)
        {
            _iconDtos = iconDtos;
            _iconModel = iconModel;
        }

        public void Execute()
        {
            foreach (var iconTextDto in _iconDtos)
            {
                // This lookup may return null, in which case only the icon from the second lookup
                // gets the text.
                var changeIconText = _iconModel.Icon(iconTextDto.Icon.ReelIndex, iconTextDto.Icon.IconId, true);

                if (changeIconText != null)
                {
                    changeIconText.ChangeText(iconTextDto.IconText);
                }

                changeIconText = _iconModel.Icon(iconTextDto.Icon.ReelIndex, iconTextDto.Icon.IconId, false);
                changeIconText.ChangeText(iconTextDto.IconText);
            }
        }
    }
}
