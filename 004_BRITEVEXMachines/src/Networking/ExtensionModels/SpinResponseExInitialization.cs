/*
 * Fills a spin response's feature models in place, carrying spin, respin and sticky-icon state
 * forward from the previous response when one is given. Jackpot data comes from a start-game
 * response found by FindStartGameResponse. When that start-game response is a different object, it
 * is remembered against the new response in a weak table. The next call can then reach it through
 * its previous response, so calls must run in response order for the chain to carry through.
 */
using System.Runtime.CompilerServices;
using BRITEVEX.Machines.Networking.ExtensionModels;

namespace BRITEVEX.Machines.Networking.Model
{
    public static class SpinResponseExInitialization
    {
        /// <summary>
        /// Weak keys mean an entry lives no longer than its response. Each response maps to the
        /// start-game response that its jackpot came from.
        /// </summary>
        private static readonly ConditionalWeakTable<SpinResponseEx, StartGameResponseEx> StartGameResponses =
            new ConditionalWeakTable<SpinResponseEx, StartGameResponseEx>();

        public static void InitializateSpinResponse(this SpinResponseEx response, SpinResponseEx previousResponse)
        {
            var spin = new SpinModel(response);
            var respin = new RespinModel(response);
            var stickyIcons = new StickyIconsModel(response);
            var jackpot = new JackpotModel(response);

            if (previousResponse != null)
            {
                if (previousResponse.Spin != null)
                {
                    spin.Update(previousResponse);
                }
                if (previousResponse.Respin != null && previousResponse.FeatureStates != null)
                {
                    respin.Update(previousResponse);
                }
                // Unlike spin and respin, sticky icons update from any non-null previous response,
                // without checking its parts.
                stickyIcons.Update(previousResponse);
            }

            var startGameResponse = FindStartGameResponse(response, previousResponse);
            if (startGameResponse != null)
            {
                jackpot.Update(startGameResponse);
                // A start-game response needs no entry for itself, because FindStartGameResponse
                // returns it directly by its type.
                if (!ReferenceEquals(startGameResponse, response))
                {
                    StartGameResponses.AddOrUpdate(response, startGameResponse);
                }
            }

            // Each model constructed below receives the response with the models assigned above it
            // already set.
            response.Spin = spin;
            response.AllWins = new AllWinModel(response);
            response.Respin = respin;
            response.StickyIcons = stickyIcons;
            response.Progressive = new ProgressiveModel(response);
            response.Combination = new CombinationModel(response);
            response.Jackpot = jackpot;
        }

        /// <summary>
        /// Search order is the response itself, then the previous response, then the entry
        /// remembered for the previous response, then any entry for this response; null if none
        /// match. Example: a plain spin after a start-game response finds it at step two and is
        /// stored, and the spin after that finds it at step three.
        /// </summary>
        private static StartGameResponseEx FindStartGameResponse(SpinResponseEx response, SpinResponseEx previousResponse)
        {
            StartGameResponseEx startGameResponse;
            if (response is StartGameResponseEx)
            {
                return (StartGameResponseEx)response;
            }
            if (previousResponse is StartGameResponseEx)
            {
                return (StartGameResponseEx)previousResponse;
            }
            if (previousResponse != null && StartGameResponses.TryGetValue(previousResponse, out startGameResponse))
            {
                return startGameResponse;
            }
            return StartGameResponses.TryGetValue(response, out startGameResponse) ? startGameResponse : null;
        }
    }
}
