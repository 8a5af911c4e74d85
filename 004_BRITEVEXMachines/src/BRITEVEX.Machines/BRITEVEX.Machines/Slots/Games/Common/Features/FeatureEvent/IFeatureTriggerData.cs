/*
 * Supplies feature-trigger arrays for the current and the previous result through separate
 * getters.
 */
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
	public interface IFeatureTriggerData
	{
		NreFeaturesTrigger[] GetCurrentFeaturesTriggers();

		NreFeaturesTrigger[] GetPreviousFeaturesTriggers();
	}
}
