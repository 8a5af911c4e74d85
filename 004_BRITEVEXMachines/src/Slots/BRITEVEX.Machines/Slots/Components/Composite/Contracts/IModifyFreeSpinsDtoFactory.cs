/*
 * Builds a ModifyFreeSpin DTO from a bonus response and the slot's current and previous spin
 * responses.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Composite.Contracts
{
    public interface IModifyFreeSpinsDtoFactory
    {
        ModifyFreeSpin CreateModifyFreeSpinsDto(CommonResponse bonusResponse, SpinResponseEx slotCurrentResponse, SpinResponseEx slotPreviousResponse);

        /// <summary>
        /// Default interface method: the formatter hands each win value to the
        /// ToCommaSeparatedString extension, and implementers may override it.
        /// </summary>
        System.Func<double, string> GetPopResultFormatter() => win => Evtero.Ext.TypeExtensions.ToCommaSeparatedString(win);
    }
}
