/*
 * Reaches the protected free spin count and additional-spins check of
 * AdditionalStartFreespinPopupComponent through a subclass and checks them on spins made by Spin.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using ReelsEngine.BaseGame.ReelNetAPI;
using Xunit;

namespace Renvatra.Tests.Machines
{
    /// <summary>The start free spins popup (AdditionalStartFreespinPopupComponent): the free spins it counts, and when they are additional.</summary>
    public class StartFreespinPopupTests
    {
        private sealed class Popup : AdditionalStartFreespinPopupComponent
        {
            /// <summary>
            /// Both base arguments are null; the two calls tested here run without them.
            /// </summary>
            public Popup() : base(null, null) { }
            public int Quantity(SpinResponseEx current, SpinResponseEx previous) { return CalculateFreeSpinsQuantity(current, previous); }
            public bool Additional(SpinResponseEx current, SpinResponseEx previous) { return IsAdditionalFreespins(current, previous); }
        }

        private static SpinResponseEx Spin(int count, int total, bool gift = false)
        {
            return new SpinResponseEx { FreeSpins = new FreeSpin { Count = count, IsGift = gift }, TotalFreeSpins = total };
        }

        [Fact]
        public void The_start_popup_counts_the_spins_won_and_the_one_being_played_when_more_were_won_before()
        {
            var popup = new Popup();
            Assert.Equal(10, popup.Quantity(Spin(10, 10), null));
            // Total went from 7 to 12, so 5 were won, plus the one being played: 6.
            Assert.Equal(6, popup.Quantity(Spin(8, 12), Spin(3, 7)));
            // The total stayed at 8, so nothing was won and the count is 0.
            Assert.Equal(0, popup.Quantity(Spin(4, 8), Spin(3, 8)));
        }

        [Fact]
        public void Only_spins_won_during_paid_free_spins_are_additional()
        {
            var popup = new Popup();
            Assert.True(popup.Additional(Spin(8, 12), Spin(3, 7)));
            // Spins won while gift free spins run are not additional, nor are spins with no
            // previous response.
            Assert.False(popup.Additional(Spin(8, 12), Spin(3, 7, gift: true)));
            Assert.False(popup.Additional(Spin(10, 10), null));
        }
    }
}
