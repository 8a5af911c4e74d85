/*
 * Converts a server CommonResponse into the DTOs for one minigame's restore, pick-result and final
 * steps. Each converter reads icons, values, bonusLevel and amount, and converts amount to a long
 * total win.
 */
using GSkin;
using BRITEVEX.Shared.API.Model.GameNRE;
using System.Linq;
using System;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame317
{
	public class RestoreConverter : ServerConverter<RestoreDto>
	{
		public override RestoreDto Convert(CommonResponse response)
		{
			// If the icon and value counts differ, only the witch flag, frame and total are
			// filled. The frame then uses bonusLevel unchanged, while a full restore uses
			// bonusLevel - 1.
			if (response.icons.Count() != response.values.Length)
			{
				return new RestoreDto
				{
					IsWitchRound = response.values[response.icons.Last()] < 0,
					FrameIndex = response.bonusLevel,
					TotalWin = System.Convert.ToInt64(response.amount)
				};
			}

			return new RestoreDto
					{
						Icons = response.icons,
						Values = response.values,
						FrameIndex = response.bonusLevel - 1,
						TotalWin = System.Convert.ToInt64(response.amount)
					};
		}
	}

	public class ResultConvertor : ServerConverter<ResultDto>
	{
		public override ResultDto Convert(CommonResponse response)
		{
			// The sign of the first icon picks the type (positive Jackpot, zero Empty, negative
			// Refill) and its magnitude becomes the value. For example, -3 becomes Refill with
			// value 3.
			var srvItem = (int)response.icons.First();
			return new ResultDto
					   {
						   ItemValues = response.values,
						   ItemValue = Math.Abs(srvItem),
						   ItemType = srvItem > 0
										? ResultDto.ItemTypes.Jackpot
										: (srvItem == 0
											   ? ResultDto.ItemTypes.Empty
											   : ResultDto.ItemTypes.Refill),
						   TotalWin = System.Convert.ToInt64(response.amount)
					   };
		}
	}

	public class FinalConvertor : ServerConverter<ResultDto>
	{
		public override ResultDto Convert(CommonResponse response)
		{
			// Keeps the raw first icon, sign included, and leaves ItemType unset.
			var srvItem = response.icons.First();
			return new ResultDto
					   {
						   ItemValues = response.values,
						   ItemValue = srvItem,
						   TotalWin = System.Convert.ToInt64(response.amount)
					   };
		}
	}

	/// <summary>
	/// Icons and TotalWin are assigned by the converters but declared on the base type.
	/// </summary>
	public class RestoreDto : NewMinigameEngine.Core.DtoBase
	{
		public bool IsWitchRound;
		public int[] Values;
		public int FrameIndex;
	}
}
