/*
 * Response of the spin request: user, configuration and spin outcome.
 */
namespace BRITEVEX.FeatureMachineCommon.Common.Service.Dto
{
    public class SpinResultDto
    {
        public UserDto user;
        public ConfigurationDto configuration;
        public ResultDto result;
    }
}
