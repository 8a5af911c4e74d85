/*
 * Checks how a raffle draw result is read from its server DTO: the raffle id and type, the user's
 * coin reward, the number of additional winners, the reset on a null DTO, and how the raffles
 * model keeps results from a list that also holds an empty DTO.
 */
using System.Collections.Generic;
using BRITEVEX.Bonuses.API.Models.Raffles;
using BRITEVEX.Shared.Raffles.Model;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class RaffleDrawResultTests
    {
        /// <summary>
        /// Builds a DTO with one first-place winner paid 1000, regular prizes for 20 places with a
        /// top prize of 50, and the user's last result for raffle 7 of type "SILVER" holding one
        /// third-place win per given ticket and prize.
        /// </summary>
        private static DrawResultDto Draw(params (string ticket, long prize)[] ownWins)
        {
            var wins = new List<DrawResultDto.WinDto>();
            foreach (var (ticket, prize) in ownWins)
                wins.Add(new DrawResultDto.WinDto { ticket = ticket, place = 3, reward = new DrawResultDto.RewardDto { amount = prize } });
            return new DrawResultDto
            {
                winners = new List<DrawResultDto.WinnerDto>
                {
                    new DrawResultDto.WinnerDto { fullName = "Ann", place = 1, ticket = "A-1", reward = new DrawResultDto.RewardDto { amount = 1000 } },
                },
                regularDrawPrizes = new DrawResultDto.RegularDrawPrizesDto { maxPrize = 50, places = 20 },
                userLastDrawResult = new DrawResultDto.UserLastDrawResultDto { raffleId = 7, raffleType = "SILVER", drawTs = 1000, wins = wins },
            };
        }

        [Fact]
        public void The_user_gets_the_sum_of_his_winning_tickets_or_else_the_first_place_prize()
        {
            var result = new DrawResult();
            result.DrawResultFromDto(Draw(("S-1", 30), ("S-2", 20)));
            Assert.Equal(7, result.RaffleId);
            Assert.Equal(RaffleType.Silver, result.RaffleType);
            // The two own wins of 30 and 20 add up to 50; the first-place prize of 1000 is not
            // added in.
            Assert.Equal(50, result.GetCoinsReward());
            // The expected 20 matches the places count of the regular draw prizes.
            Assert.Equal(20, result.AdditionalWinners);

            result.DrawResultFromDto(Draw());
            // With no own wins the reward falls back to the first-place winner's amount of 1000.
            Assert.Equal(1000, result.GetCoinsReward());
        }

        [Fact]
        public void A_missing_draw_resets_the_result_to_no_raffle()
        {
            var result = new DrawResult();
            result.DrawResultFromDto(Draw(("S-1", 30)));

            result.DrawResultFromDto(null);

            Assert.Equal(-1, result.RaffleId);
            Assert.Equal(RaffleType.Invalid, result.RaffleType);
            Assert.Empty(result.Wins);
        }

        [Fact]
        public void Draw_results_are_stored_past_a_draw_without_the_users_last_result()
        {
            var model = new RafflesModel();

            // The first DTO has no userLastDrawResult, and only the second one ends up in the
            // stored results.
            model.UpdateFromDrawResultDto(new List<DrawResultDto> { new DrawResultDto(), Draw(("S-1", 30)) });

            Assert.Equal(7, Assert.Single(model.GetDrawResults()).RaffleId);
        }
    }
}
