/*
 * Response of the state request: user and machine configuration.
 */
namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class StateDto
    {
        public UserDto user;
        public ConfigurationDto configuration;
    }
}
