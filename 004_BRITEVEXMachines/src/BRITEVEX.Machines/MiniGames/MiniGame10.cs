/*
 * Converts the server's CommonResponse for this minigame into DTOs. LevelConverter fills a SeekDto
 * with the picked slot, its icon, the icon list and the amounts. RestoreConverter reuses that
 * static fill and adds the bonus level for a resumed game. SeekDto derives its gold-fish and
 * game-over flags from the picked icon.
 */
using System;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.MiniGames
{
    public class UnexpectedMiniGameResponseException : Exception
    {
        /// <summary>
        /// The message joins the game id, the caller's text and an ObjectDumper dump of the whole
        /// response.
        /// </summary>
        public UnexpectedMiniGameResponseException(int gameId, string message, CommonResponse response)
            : base(String.Format("Unexpected data from server for minigame #{0}. {1}. Response: \n{2}", gameId, message, ObjectDumper.Dump(response)))
        { }
    }
}

namespace BRITEVEX.Machines.MiniGames.MiniGame10
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var dto = new RestoreDto();
            LevelConverter.Convert(response, dto);
            dto.Level = response.bonusLevel;
            return dto;
        }
    }

    public class LevelConverter : ServerConverter<SeekDto>
    {
        public override SeekDto Convert(CommonResponse response)
        {
            var dto = new SeekDto();
            Convert(response, dto);
            return dto;
        }

        public static void Convert(CommonResponse response, SeekDto dto)
        {
            dto.Selection = response.userSelection;
            // userSelection indexes icons directly, so it must be a valid index into icons or this
            // line throws.
            dto.Item = response.icons[response.userSelection];
            dto.Icons = response.icons;
            dto.Amount = response.amount;
            dto.LevelAmount = System.Convert.ToInt64(response.levelAmount);
            // TotalWin and Amount both come from response.amount; Convert.ToInt64 rounds the
            // double to the nearest integer with halves to even, so 2.5 gives 2 and 3.5 gives 4.
            dto.TotalWin = System.Convert.ToInt64(response.amount);
        }
    }

    public class SeekDto : DtoBase
    {
        public const int GoldFishIcon = -1;
        public const int GameOverIcon = 0;

        public int Item;
        public double Amount;
        public int Selection;

        public bool GoldFish { get { return Item == GoldFishIcon; } }

        public bool GameOver { get { return Item == GameOverIcon; } }
    }

    public class RestoreDto : SeekDto
    {
        public int Level;
    }
}
