/*
 * Builds a FlowerDto from a server CommonResponse: the level amount sets the flower type, and
 * zIcons entries fill an icon array with a matching dimmed state for each.
 */
using System.Linq;
using System.Collections.Generic;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame295
{
	public class FlowerConverter : ServerConverter<FlowerDto>
	{
		public override FlowerDto Convert( CommonResponse response )
		{
			FlowerDto dto = new FlowerDto
			{
				LevelAmount = ( long )response.levelAmount,
				TotalWin = ( long )response.amount
			};

			// Negative level amounts are markers: -1 gives WinPicks, -2 gives WinMultiplier, and
			// any other value, including 0, counts as points.
			switch ( dto.LevelAmount )
			{
				case -1:
				{
					dto.FlowerType = FlowerDto.FlowerTypes.WinPicks;
				}
					break;
				case -2:
				{
					dto.FlowerType = FlowerDto.FlowerTypes.WinMultiplier;
				}
					break;
				default:
				{
					dto.FlowerType = FlowerDto.FlowerTypes.WinPoints;
				}
					break;
			}

			if ( response.zIcons != null )
			{
				List < Dictionary < string, object > > icons =
					response.zIcons.OfType < Dictionary < string, object > > (  ).ToList (  );

				// Sized for 24 icons, so zIcons may hold at most 24 entries.
				dto.Icons = new int[ 24 ];
				dto.DimmedStates = new List < Evtero.FastString > (  );

				for ( int i = 0; i < response.zIcons.Length; i++ )
				{
					dto.Icons[ i ] = System.Convert.ToInt32( icons[ i ][ "value" ] );
					dto.DimmedStates.Add( StateHelper.GetState( dto.Icons[ i ] ) );
				}
			}

			return dto;
		}
	}
}
