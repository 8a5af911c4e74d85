/*
 * Turns a server state DTO into a GameStateModel: the configuration goes to the machine builder,
 * the user goes to the user builder, and the two results are paired.
 */
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;
using System;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class GameStateModelBuilder : IGameStateModelBuilder
    {
        private readonly IMachineModelBuilder _machineModelBuilder;
        private readonly IUserModelBuilder _userModelBuilder;

        public GameStateModelBuilder(IMachineModelBuilder machineModelBuilder, IUserModelBuilder userModelBuilder)
        {
            _machineModelBuilder = machineModelBuilder;
            _userModelBuilder = userModelBuilder;
        }

        public GameStateModel Build(StateDto stateDto)
        {
            // A null DTO throws here, before either builder runs.
            if (stateDto == null)
            {
                throw new ArgumentNullException(nameof(StateDto));
            }

            // MachineModelBuilder and UserModelBuilder throw ArgumentNullException for a null
            // configuration or user.
            var machineModel = _machineModelBuilder.Build(stateDto.configuration);
            var user = _userModelBuilder.Build(stateDto.user);

            return new GameStateModel(machineModel, user);
        }
    }
}
