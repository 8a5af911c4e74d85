/*
 * Turns server CommonResponse objects into round DTOs. Ext.ToWinType maps an int to a win type: 0
 * is Pizza, a positive value is Cash and a negative value is Mouse. RestoreConverter and
 * RoundConverter both force round id 3 when the relevant pick is Pizza.
 */
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.BaseGameNre;
using BRITEVEX.Shared.API.Model.GameNRE;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame330
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var restoreDto = new RestoreDto()
            {
                TotalWin = (int) response.amount,
                RestoredResults = new PickResult[0],
                CurrentRoundId = response.bonusLevel
            };

            // Without icons or values the DTO keeps its empty results and the server's bonusLevel.
            if (response.icons == null || response.values == null)
            {
                return restoreDto;
            }

            var isUserChoise = response.GetAdditionalValue<bool>("USER_CHOISE_IN_NEW_LEWEL");

            if (isUserChoise)
            {
                // With the flag set, the restore goes back one level: bonusLevel 2 becomes round
                // 1.
                restoreDto.CurrentRoundId -= 1;

                // Pairs icon i with value i. Unequal lengths leave RestoredResults empty.
                if (response.icons.Length == response.values.Length)
                {
                    restoreDto.RestoredResults = response.icons.Select((p, i) => new PickResult()
                    {
                        Id = p,
                        Amount = response.values[i],
                        WinType = WinType.Cash
                    }).ToArray();
                }
            }
            else
            {
                // Looks up the values entry at the index given by the last icon.
                var winType = response.values[response.icons.Last()].ToWinType();
                
                if (winType == WinType.Pizza)
                {
                    restoreDto.CurrentRoundId = 3;
                }
            }

            return restoreDto;
        }
    }

    public class RoundConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            PickResult pickResult = new PickResult()
            {
                Amount = (int)response.levelAmount,
                WinType = response.icons[0].ToWinType()
            };

            RoundDto dto = new RoundDto()
            {
                TotalWin = (int)response.amount,
                NextRoundId = response.bonusLevel,
                PickResult = pickResult
            };

            if (pickResult.WinType == WinType.Pizza)
            {
                dto.NextRoundId = 3;
            }

            if (response.values != null)
            {
                // Each value gets its win type from its sign; without values, AllResults stays
                // null.
                dto.AllResults = response.values.Select(p => new PickResult{Amount = p, WinType = p.ToWinType()}).ToArray();
            }

            return dto;
        }
    }

    public class OvenRoundConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            // IsWinner is true only when bonusFinishType equals 2.
            RoundDto dto = new RoundDto()
            {
                LevelAmount = (int) response.levelAmount,
                TotalWin = (int) response.amount,
                Icons = response.values,
                IsWinner = response.bonusFinishType == 2
            };

            return dto;
        }
    }

    public static class Ext
    {
        public static WinType ToWinType(this int value)
        {
            if (value == 0)
            {
                return WinType.Pizza;
            }

            // For example, 5 maps to Cash and -3 maps to Mouse.
            return value > 0 ? WinType.Cash : WinType.Mouse;
        }
    }
}
