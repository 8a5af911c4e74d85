/*
 * Turns a server spin result into a SpinResponseEx: reels are ordered by key and transposed, win
 * lines are sorted, and free-spin, bet, level and balance data are copied. InitSpinRespone is also
 * called by the start-game provider, so both flows share the _previousResponse it keeps. Each call
 * stores the user bet it read, and the next call uses it to decide whether gift free spins are
 * beginning, so responses must pass through in the order they arrive. The input UserBet is changed
 * in place when pure_giftfree_spins is set.
 */
using System.Collections.Generic;
using System.Linq;

using ReelsEngine.BaseGame.ReelNetAPI;

using BRITEVEX.Machines.Networking.Model;

using BRITEVEX.Shared.API.Model.Game;
using SpinResponse = BRITEVEX.Shared.API.Model.Game.SpinResponse;

namespace BRITEVEX.Machines.Networking.Providers
{
    using Bet = BRITEVEX.Machines.Networking.Model.Bet;

    internal class OreSpinResponseProvider : IProvider<SpinResponse, SpinResponseEx>
    {
        /// <summary>
        /// Last user bet passed to InitSpinRespone; null until the first call.
        /// </summary>
        private UserBet _previousResponse;

        public SpinResponseEx ConvertObject( SpinResponse response )
        {
            var result = new SpinResponseEx();
            InitSpinRespone( result, response.user_bet );

            result.IsForcedInApp = response.app_msg;
            result.WinType = ProviderHelper.GetWinType( response.user_bet.winTypes );
            result.RawResponse = response;

            return result;
        }

        public void InitSpinRespone( SpinResponseEx result, UserBet userBet )
        {
            // Keys are sorted so reel order does not depend on dictionary order, then the result
            // is transposed: {0:[1,2,3],1:[4,5,6]} becomes [[1,4],[2,5],[3,6]].
            result.ViewReels = ProviderHelper.FlipReels( ( from kv in userBet.view_reels
                                                           orderby kv.Key
                                                           select kv.Value.ToArray() ).ToArray() );

            result.WinLines = new List<Line>();

            if( userBet.win_lines != null )
            {
                foreach( var p in from p in userBet.win_lines.Values orderby p.line_id select p )
                {
                    var iconList = new List<int>();
                    // A line without icons gets an empty list rather than null.
                    if( p.icons != null )
                    {
                        iconList = p.icons.ToList();
                    }

                    var ln = new Line
                    {
                        LineIndex     = p.line_id,
                        IconsIndexes = iconList,
                        WinAmount    = p.amount,
                        IsBonus      = p.is_bonus,
                        IsScatter    = p.is_scatter
                    };
                    result.WinLines.Add( ln );
                }
            }

            // Writes back into userBet, so GiftFreeSpins below and the stored _previousResponse
            // both see the pure value.
            if( userBet.pure_giftfree_spins != null )
            {
                userBet.giftfree_spins = userBet.pure_giftfree_spins.Value;
            }

            var isGift = userBet.giftfree_spins > 0;

            var isBegin = userBet.is_scatter;
            if( userBet.is_gift_spin != null )
            {
                // && binds before ||: a flagged gift spin is always a gift; otherwise it is one
                // when the gift, total gift and total free counts are all equal, or when the
                // current free spin equals a positive gift count. E.g. flag false with totals
                // 5/5/5 gives true.
                isGift = !userBet.is_gift_spin.Value &&
                         (
                             userBet.total_giftfree_spins == userBet.giftfree_spins &&
                             userBet.total_giftfree_spins == userBet.total_free_spins ||
                             userBet.current_free_spin == userBet.giftfree_spins &&
                             userBet.giftfree_spins > 0
                         ) ||
                         userBet.is_gift_spin.Value;

                if( _previousResponse != null && isGift )
                {
                    // A gift begins when the previous response had fewer gift spins than its
                    // current free spin; with no previous response, isBegin keeps is_scatter.
                    isBegin = _previousResponse.giftfree_spins < _previousResponse.current_free_spin;
                }
            }
            else
            {
                isBegin = userBet.is_scatter && !isGift;
            }

            result.FreeSpins = new FreeSpin
            {
                Count = userBet.current_free_spin,
                IsBegin = isBegin,
                IsGift = isGift
            };

            result.Bet = new Bet
            {
                Lines = userBet.lines_count,
                BetId = userBet.bet.id,
                BetValue = userBet.bet.value,

                MultiplierId = 1,
                MultiplierValue = 1
            };

            result.UserStatus = new UserStatus();
            result.UserStatus.PiggyBankBalance = userBet.piggyBankBalance;
            // Level, balance and level-up rewards are set only when score_info is present;
            // otherwise LevelUpRewards is left unassigned.
            if( userBet.score_info != null )
            {
                result.UserStatus.Level                = userBet.score_info.level;
                result.UserStatus.Balance              = userBet.score_info.balance;
                result.UserStatus.Experience           = userBet.score_info.experience;
                result.UserStatus.NextLevelExperience = userBet.score_info.next_level_experience;
                result.UserStatus.PrevLevelExperience = userBet.score_info.prev_level_experience;

                result.LevelUpRewards = new Rewards
                {
                    Coins         = userBet.score_info.current_level_reward,
                    MaxBet       = userBet.score_info.max_bet,
                    MaxMegaBonus = userBet.score_info.mega_bonus_up_to,
                    SpecialBonus = userBet.score_info.special_bonus,
                    TrsPoints    = userBet.score_info.trSocialPointsForLevelUp
                };
            }

            result.UserStatus.DonBalance = userBet.don_balance;
            result.IsMiniBonus = userBet.isMiniBonus;
            result.ScatterPayPrizes = userBet.scatter_pays_prizes;
            result.TotalFreeSpins = userBet.total_free_spins;
            result.GiftFreeSpins = userBet.giftfree_spins;
            result.TotalGiftFreeSpins = userBet.total_giftfree_spins;
            result.IsBonus = userBet.is_bonus;
            result.BonusNumber = userBet.bonus_number;
            // A scatter counts only outside free spins (current_free_spin == 0), or whenever a
            // mini bonus is flagged.
            result.IsScatter = userBet.is_scatter && userBet.current_free_spin == 0 || result.IsMiniBonus;
            result.WinAmount = userBet.win_amount;
            result.FreeSpinsAmount = userBet.free_spins_amount;

            _previousResponse = userBet;
        }
    }
}
