/*
 * Reads respin progress from a spin response's feature states and copies two values from the
 * previous response when Update is called. The counts come from the RESPIN feature's TOTAL and
 * CURRENT values, and the flags are built from those counts. Before Update runs,
 * PreviousRespinModeId is 0 and WasRespin is false, except on a start-game response, where
 * WasRespin reads the current response.
 */
using System;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;

namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public class RespinModel : IRespinModel
    {
        private readonly SpinResponseEx _spinResponseEx;
        private bool _previousNextSpinWillBeRespin;
        private int _previousRespinModeId;

        public RespinModel(SpinResponseEx spinResponseEx)
        {
            _spinResponseEx = spinResponseEx;
        }

        public void Update(SpinResponseEx previousSpinResponseEx)
        {
            _previousNextSpinWillBeRespin = previousSpinResponseEx.Respin.NextSpinWillBeRespin;
            // Takes the RespinMode value of the FEATURE_MODE state, or 0 when the previous
            // response has no such state.
            _previousRespinModeId =
                previousSpinResponseEx.FeatureStates.Where(fs => fs.FeatureType == "FEATURE_MODE")
                    .Select(fs => fs.GetFeatureStateValue("RespinMode", Convert.ToInt32))
                    .FirstOrDefault();
        }

        public int RespinLeft
        {
            get { return GetRespinCount(_spinResponseEx); }
        }

        public int TotalRespinAmount
        {
            get { return GetTotalRespin(_spinResponseEx); }
        }

        public int RespinPassed
        {
            get { return GetRespinPassed(_spinResponseEx); }
        }

        public bool WasRespin
        {
            // A start-game response has no earlier spin to copy from, so its own flag stands in.
            get { return _spinResponseEx.Spin.IsStartGame ? _spinResponseEx.Respin.NextSpinWillBeRespin : _previousNextSpinWillBeRespin; }
        }

        public bool NextSpinWillBeFirstRespin
        {
            get { return !WasRespin && NextSpinWillBeRespin; }
        }

        public bool WasLastRespin
        {
            get { return WasRespin && !NextSpinWillBeRespin; }
        }

        public bool NextSpinWillBeRespin
        {
            // A respin is pending whenever CURRENT is above 0. A response without a RESPIN state
            // gives 0, so no respin is pending.
            get { return RespinLeft > 0; }
        }

        public bool IsRespinFinished
        {
            // True when the response triggered any feature-mode trigger, which is how the end of
            // respins is detected.
            get { return _spinResponseEx.FeaturesTrigger.ByWinType(FeaturesType.FeatureModeTrigger).Any(); }
        }

        public int PreviousRespinModeId
        {
            get { return _previousRespinModeId; }
        }

        private static int GetTotalRespin(SpinResponseEx spinContext)
        {
            return spinContext.FeatureStates
                .Where(fs => fs.FeatureType == "RESPIN")
                .Select(fs => fs.GetFeatureStateValue("TOTAL", Convert.ToInt32)).FirstOrDefault();
        }

        private static int GetRespinCount(SpinResponseEx spinContext)
        {
            return spinContext.FeatureStates
                .Where(fs => fs.FeatureType == "RESPIN")
                .Select(fs => fs.GetFeatureStateValue("CURRENT", Convert.ToInt32)).FirstOrDefault();
        }

        private static int GetRespinPassed(SpinResponseEx spinContext)
        {
            // Example: TOTAL 5 and CURRENT 2 give 3 respins passed. A missing RESPIN state gives 0
            // - 0 = 0.
            return GetTotalRespin(spinContext) - GetRespinCount(spinContext);
        }
    }
}
