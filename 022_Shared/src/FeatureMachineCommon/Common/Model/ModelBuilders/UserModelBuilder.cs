/*
 * Copies the spin count and multi-spin count from a user DTO into a UserModel; a null DTO throws
 * ArgumentNullException.
 */
using System;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class UserModelBuilder : IUserModelBuilder
    {
        public UserModel Build(UserDto userDto)
        {
            if (userDto == null)
            {
                throw new ArgumentNullException(nameof(UserDto));
            }

            return new UserModel(userDto.spins, userDto.multiSpinCount);
        }
    }
}
