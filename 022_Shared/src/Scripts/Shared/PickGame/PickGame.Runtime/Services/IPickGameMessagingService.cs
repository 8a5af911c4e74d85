/*
 * Events for pick game notices: availability, extra picks added and progress updates, the last two
 * each with their message model.
 */
using BRITEVEX.PickGame.API.Model;
using System;

namespace BRITEVEX.PickGame.API.Service
{
    public interface IPickGameMessagingService
    {
        event Action PickGameAvailableAction;

        event Action<PickGameExtraPicksAddedMessageModel> ExtraPicksAddedAction;

        event Action<PickGameProgressMessageModel> ProgressUpdatedAction;
    }
}
