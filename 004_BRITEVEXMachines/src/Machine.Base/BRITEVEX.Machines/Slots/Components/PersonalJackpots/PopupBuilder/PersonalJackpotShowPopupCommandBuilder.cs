/*
 * Turns a personal jackpot event into a command that shows the jackpot win popup, choosing the
 * popup scene for each game from the configured keys.
 */
using BRITEVEX.Machines.Slots.Components.PersonalJackpots.EventInfoType;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.ReelsJackpot;
using SM.TextValueFormatter.Contracts;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots.PopupBuilder
{
    public class PersonalJackpotShowPopupCommandBuilder : IShowPopupCommandBuilder
    {
        private readonly IValueFormatter _formatter;
        private readonly Dictionary<int, PersonalJackpotKeysDto> _config;

        public PersonalJackpotShowPopupCommandBuilder(IValueFormatter formatter, Dictionary<int, PersonalJackpotKeysDto> config)
        {
            _formatter = formatter;
            _config = config;
        }

        public ICommandWithResult<Task> Build(IShowPopupCommandContext context, IShowPopupEventInfo showPopupEventInfo)
        {
            // This is a direct cast, so any other IShowPopupEventInfo type throws
            // InvalidCastException, and a GameId missing from the config throws
            // KeyNotFoundException below.
            var personalJackpotShowPopupEventInfo = (PersonalJackpotShowPopupEventInfo) showPopupEventInfo;
            // Example: ResourcePrefix "pj_" gives prefixPath "pj_{0}", and id "game_grand" with
            // JackpotIdPrefix "game_" gives "grand", so the scene is
            // "slot/popups/jackpotWin/scene_pj_grand.object". Replace removes every occurrence of
            // JackpotIdPrefix, not only a leading one.
            var prefixPath = _config[personalJackpotShowPopupEventInfo.GameId].ResourcePrefix + "{0}";

            var jackpotCommand = new ReelsJackpotInitializeWinPopupCommand<ReelsJackpotWinPopupBase>(
                string.Format("slot/popups/jackpotWin/scene_{0}.object",
                    string.Format(prefixPath, personalJackpotShowPopupEventInfo.PersonalJackpotId.Replace(_config[personalJackpotShowPopupEventInfo.GameId].JackpotIdPrefix, string.Empty))),
                context.MachineUiFactory,
                personalJackpotShowPopupEventInfo.WonValue.Value,
                _formatter);

            // The initialize command is wrapped so the popup is shown through the controller with
            // the context's overlay factory, stop token and showing behavior.
            return new ShowUnitPopupCommand<ReelsJackpotWinPopupBase>(context.Controller, context.LoadingOverlayFactory, jackpotCommand, context.StopTokenSource, context.DefaultShowingBehavior);
        }
    }
}
