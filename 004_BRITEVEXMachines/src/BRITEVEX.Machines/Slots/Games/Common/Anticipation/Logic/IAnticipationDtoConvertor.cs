/*
 * Converts a conversion context into an AnticipatorState.
 */
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public interface IAnticipationDtoConvertor
    {
        AnticipatorState Convert(AnticipationDtoConvertorContext context);
    }
}
