/*
 * Detects the coins-grab feature during base-game spins. Detection succeeds when a synchronous
 * command asks the jackpot module whether the spin is a cash-link spin and gets true, or when
 * progressive 0 has just finished on a spin that was not a respin. OnInitialize must run first,
 * because it stores the game id, command proxy and context that the query needs. The last queried
 * response is remembered, so the same response is queried at most once and any repeat returns
 * false.
 */
using Evtero.Common;
using Evtero.Content;
using BRITEVEX.EventBusExtensions;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.ProxyParams;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature
{
	internal class CoinsGrabBaseGameFeatureDetector: FeatureDetectorBase
    {
        private int _gameId;
        private SpinResponseEx _lastProcessed;
        private GenericCommandProxy _commandProxy;
        private IFeatureInitializeDataContext _featureInitializeContext;

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
		{
			// The context must be a CashSlotFeatureInitializeContext; any other implementation
			// makes this cast throw InvalidCastException.
			var ciFeatureInitializeContext = (CashSlotFeatureInitializeContext)featureInitializeContext;

			_gameId = ciFeatureInitializeContext.GameId;
			_commandProxy = ciFeatureInitializeContext.CommandProxy;
            _featureInitializeContext = featureInitializeContext;
        }

		protected bool IsCashLink(SpinResponseEx current)
		{
			// A response equal to the last queried one counts as not cash-link. Full offline mode
			// returns before _lastProcessed is updated.
			if (_lastProcessed == current)
			{
				return false;
			}

		    if (_featureInitializeContext.OfflineModeOptions.FullOffline)
		    {
		        return false;
		    }

		    bool result = _commandProxy.ExecuteSync<bool>("BRITEVEX.Jackpots", "IsCashLinkSpin", new IsCachlinkResponseCommandParams
		    {
		        JackpotTokenId = current.Features.Jackpot.TokenId,
                GameId = _gameId
		    });

            _lastProcessed = current;

		    return result;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
			// The || short-circuits. When IsCashLink returns true, the progressive check is
			// skipped.
			return IsCashLink(featureContext.CurrentResponse) ||
			    (!featureContext.CurrentResponse.Respin.WasRespin && featureContext.CurrentResponse.Progressive.IsProgressiveJustFinished(0));
	    }
    }
}
