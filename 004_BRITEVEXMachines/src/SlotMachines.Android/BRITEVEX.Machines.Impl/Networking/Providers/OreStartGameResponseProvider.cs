/*
 * Builds a StartGameResponseEx by running the shared spin provider's InitSpinRespone on the
 * start-game user bet, then adding the initial and to-spin reels, the experience multiplier, the
 * replay flag and any restored multiply-win state. Because the spin provider instance is shared,
 * this also seeds its previous-response state.
 */
namespace BRITEVEX.Machines.Networking.Providers
{
    using System.Linq;

    using ReelsEngine.BaseGame.ReelNetAPI;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Shared.API.Model.Game;

    internal class OreStartGameResponseProvider : IProvider<StartGameResponse, StartGameResponseEx>
    {
        private readonly OreSpinResponseProvider _oreSpinResponseProvider;
        private readonly OreMultiplyWinStartProvider _oreMultiplyWinStartProvider;

        public OreStartGameResponseProvider( OreSpinResponseProvider oreSpinResponseProvider,
                                             OreMultiplyWinStartProvider oreMultiplyWinStartProvider )
        {
            _oreSpinResponseProvider = oreSpinResponseProvider;
            _oreMultiplyWinStartProvider = oreMultiplyWinStartProvider;
        }

        public StartGameResponseEx ConvertObject( StartGameResponse response )
        {
            var result = new StartGameResponseEx();
            _oreSpinResponseProvider.InitSpinRespone( result, response.user_bet );

            result.IsBonus = response.is_user_has_bonus;

            // Unlike ViewReels, InitialReels keeps the server's reel-major order without
            // transposing.
            result.InitialReels = ( from kv in response.user_bet.view_reels orderby kv.Key select kv.Value.ToList() ).ToList();
            result.SpinedReels = response.reels_to_spin.Select( x => x.ToList() ).ToList();
            result.ExperienceMultiplier = response.user_bet.xp_multiplier ?? 1;
            result.IsReplayBonusDrop = response.replay_bonus_drop;

            if (response.don_object != null)
            {
                result.MultiplyWin = _oreMultiplyWinStartProvider.ConvertObject( response.don_object );
                result.MultiplyWin.Restored = true;
                // Start is true only when the restored object holds at least one card.
                result.MultiplyWin.Start = response.don_object.cards_array.Length > 0;
            }

            // Runs after conversion, so it only affects the user_bet inside RawResponse: 0 and 0
            // gives 1, while 0 and 3 gives 3.
            if (response.user_bet.multiplier == 0)
            {
                response.user_bet.multiplier = (response.multiplier > 0) ? response.multiplier : 1;
            }

            result.RawResponse = response;

            return result;
        }
    }
}
