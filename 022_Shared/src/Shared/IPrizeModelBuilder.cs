/*
 * Builds a prize model from a single prize DTO.
 */
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders {
    public interface IPrizeModelBuilder {
        PrizeModel Build(PrizeDto prizeDto);
    }
}
