/*
 * Finds the first feature trigger in a spin response that targets USER, has win type PROGRESSIVE,
 * passes the GetFeatureTriggerWhereWinTypeIsTriggerTypeOld filter and has trigger type
 * PROGRESSIVE_FEATURE. The filter is applied with the converter and the full trigger list. Result
 * is default when nothing matches or before Execute runs.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class GetFeatureTriggerMultiplierFromResponseCommand : ICommandWithResult<NreFeaturesTrigger>{
		private NreFeaturesTrigger _result;
		private SpinResponseEx _response;
		private IFeatureTypeConverter _featureTypeConverter;

		public GetFeatureTriggerMultiplierFromResponseCommand(SpinResponseEx response, IFeatureTypeConverter featureTypeConverter)
		{
			_response = response;
			_featureTypeConverter = featureTypeConverter;
		}

		public void Execute()
		{
			_result = _response
				.FeaturesTrigger
				.AsEnumerable()
				.ByTargetType("USER")
				.ByWinType(FeaturesType.PROGRESSIVE)
				.GetFeatureTriggerWhereWinTypeIsTriggerTypeOld(_response.FeaturesTrigger, _featureTypeConverter)
				.ByTriggerType("PROGRESSIVE_FEATURE")
				.FirstOrDefault();
		}

		public NreFeaturesTrigger Result
		{
			get
			{
				return _result;
			}
		}
	}
}
