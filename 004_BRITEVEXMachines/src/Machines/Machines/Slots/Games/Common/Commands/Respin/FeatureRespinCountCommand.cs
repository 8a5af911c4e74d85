/*
 * Reads a respin counter from a spin response. It finds the RESPIN feature state with the given
 * feature id and converts the named value to an int; the name is "CURRENT" unless another is
 * passed. Result stays 0 when the response is null or no matching feature state exists.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Respin
{
    public class FeatureRespinCountCommand : ICommandWithResult<int>
    {
        public int Result { get; private set; }

        private readonly SpinResponseEx _spinResponseEx;
        private readonly string _valueName;
        private readonly int _featureId;

        public FeatureRespinCountCommand(
            SpinResponseEx spinResponseEx,
            string valueName = "CURRENT",
            int featureId = 0)
        {
            _spinResponseEx = spinResponseEx;
            _valueName = valueName;
            _featureId = featureId;
            Result = 0;
        }

        public void Execute()
        {
	        if (_spinResponseEx == null) return;

            var respinFeature = _spinResponseEx.FeatureStates.FirstOrDefault(s => s.FeatureId == _featureId && s.FeatureType == "RESPIN");
            if (respinFeature != null)
            {
                // Convert.ToInt32 is passed in as the converter for the raw value.
                Result = respinFeature.GetFeatureStateValue<int>(_valueName, Convert.ToInt32);
            }
        }
    }
}
