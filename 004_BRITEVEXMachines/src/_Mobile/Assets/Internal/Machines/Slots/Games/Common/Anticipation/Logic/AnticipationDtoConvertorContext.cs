using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public class AnticipationDtoConvertorContext
    {
        public readonly LowLevelDto LowLevelDto;
        public readonly int AnticipationId;
        public readonly SpinResponseEx Response;
        public readonly AnticipationBaseTypeConfig Config;

        /// <summary>
        /// Context for Anticipation Dto Convertors.
        /// This container holds the low level dto, the spin response
        /// and the configuration of the current anticipation.
        /// </summary>
        /// <param name="lowLevelDto"> Low Level Dto</param>
        /// <param name="config"> Anticipation configuration</param>
        /// <param name="response"> Spin Response</param>
        public AnticipationDtoConvertorContext(LowLevelDto lowLevelDto, AnticipationBaseTypeConfig config, SpinResponseEx response)
        {
            LowLevelDto = lowLevelDto;
            AnticipationId = config.AnticipatorId;
            Response = response;
            Config = config;
        }
    }
}
