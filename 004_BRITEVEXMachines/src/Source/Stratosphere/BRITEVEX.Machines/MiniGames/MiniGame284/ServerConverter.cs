/*
 * Converts server responses for minigame 284 into its DTOs: one for the opening win table, one per
 * pick, and one that rebuilds earlier picks and winner tallies on restore. ItemConverter's leaf
 * classification is shared with the restore path, so both read icon values the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
	public class InitConverter : ServerConverter<InitDto>
	{
		public override InitDto Convert(CommonResponse response)
		{
			return new InitDto()
			{
				WinAmounts = response.values
			};
		}
	}

  public class ItemConverter : ServerConverter<ItemDto>
  {
    public override ItemDto Convert(CommonResponse response)
    {
      return new ItemDto
      {
        WinType = GetItemType((int) response.levelAmount),
        LevelAmount = (int) response.levelAmount,
        Finished = response.bonusState == "CLOSED",
        Icons = response.icons,
      };
    }

    /// <summary>
    /// Maps -1 to GoldenLeaf, 0 to Flower and every other value to Creature, so icons 3 and 7 both
    /// become Creature.
    /// </summary>
    public static ItemDto.LeafType GetItemType(int index)
    {
      switch (index)
      {
        case -1:
          return ItemDto.LeafType.GoldenLeaf;
        case 0:
          return ItemDto.LeafType.Flower;
        default:
          return ItemDto.LeafType.Creature;
      }
    }
  }

  public class RestoreConverter : ServerConverter<RestoreDto>
	{
		public override RestoreDto Convert(CommonResponse response)
		{
      var dto = new RestoreDto();
      // A missing restore list becomes empty and yields zero items; RESTORE_ICONS is read at the
      // same positions as RESTORE_CHOISES, so it must be at least as long.
      var restoredValues = response.GetAdditionalValues("RESTORE_CHOISES") ?? new List<int>();
      var restoredIcons = response.GetAdditionalValues("RESTORE_ICONS") ?? new List<int>();
			var winValues = response.values;

		  dto.Items = new RestoredItem[restoredValues.Count];
      for (var i = 0; i < restoredValues.Count; i++)
      {
        dto.Items[i] = new RestoredItem
        {
          Id = restoredValues[i],
          WinType = ItemConverter.GetItemType(restoredIcons[i]),
          Value = restoredIcons[i]
        };
      }
		  dto.Winners = new RestoredWinner[winValues.Length];
		  for (int i = 0; i < winValues.Length; i++)
      {
        dto.Winners[i] = new RestoredWinner()
        {
          Id = i,
          Amount = winValues[i],
          Count = restoredIcons.Count(p => p == i+1 || p == 0)
        };
      }

      return dto;
		}
	}
}
