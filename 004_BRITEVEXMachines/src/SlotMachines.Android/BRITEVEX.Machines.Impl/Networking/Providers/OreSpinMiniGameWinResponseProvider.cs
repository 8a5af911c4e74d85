/*
 * Converts a mini-game win response into the shared SpinMiniGameWinResponse, copying free-spin
 * count, multiplier and bet, and reducing each possible win to a whole number. The runtime type of
 * the first possible win decides how every entry is read, so all entries are expected to share
 * that shape.
 */
namespace BRITEVEX.Machines.Networking.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using ReelsEngine.BaseGame.ReelNetAPI;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Shared.API.Model.Game;

    internal class OreSpinMiniGameWinResponseProvider : IProvider<OreSpinMiniGameWinResponse, SpinMiniGameWinResponse>
    {
        public SpinMiniGameWinResponse ConvertObject( OreSpinMiniGameWinResponse obj )
        {
            var result = new SpinMiniGameWinResponse();
            result.RawResponse = obj;

            result.PossibleWins = new double[ obj.possible_wins.Length ];

            // First() throws InvalidOperationException when possible_wins is empty; a type
            // exposing Count or Length is read by its first element, while a value type is
            // converted directly.
            var firstObject = obj.possible_wins.First( ).GetType( );
            var hasCount = firstObject.GetRuntimeProperties( ).Any( p => p.Name.Equals( "Count" ) || p.Name.Equals( "Length" ) );
            var isArray = firstObject.GetTypeInfo( ).IsValueType;

            for (var i = 0; i < obj.possible_wins.Length; i++)
            {
                if (hasCount)
                {
                    result.PossibleWins[i] = Convert.ToInt32( ( obj.possible_wins[ i ] as IEnumerable<object> ).First( ) );
                }

                if (isArray)
                {
                    result.PossibleWins[ i ] = Convert.ToInt32( obj.possible_wins[ i ] );
                }
            }

            result.WinFreeSpinsCount = obj.free_spins_count;
            result.WinFreeSpinsMultiplier = obj.multiplier;

            result.ProgressivePrizePool = obj.bet;
            return result;
        }
    }
}
