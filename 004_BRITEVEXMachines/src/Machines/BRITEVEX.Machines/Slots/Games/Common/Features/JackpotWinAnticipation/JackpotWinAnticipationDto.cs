/*
 * Carries the ordered anticipation steps and whether the respin finished. One instance serves as
 * both model and view DTO, and it keeps the list it was given.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation
{
    public class JackpotWinAnticipationDto : IFeatureModelDto, IFeatureViewDto
    {
        public bool IsCoinsGrabFeatureFinished;
        public List<JackpotWinAnticipationInfo> AnticipationAnimations;

        public JackpotWinAnticipationDto(List<JackpotWinAnticipationInfo> anticipationAnimations, bool isCoinsGrabFeatureFinished)
        {
            AnticipationAnimations = anticipationAnimations;
            IsCoinsGrabFeatureFinished = isCoinsGrabFeatureFinished;
        }
    }
}
