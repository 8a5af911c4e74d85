using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Messaging;
using Xunit;

namespace Renvatra.Tests.Reels
{
    public class MiniGameTests
    {
        // The player's pick comes back in the server's answer; the round's actions read the picked item
        // and its prize from the message ("{...}" parameters).
        [Fact]
        public void PickAndItsPrizeAreReadFromTheAnswer()
        {
            var pick = new SelectionEventArgs(2, 2);
            var answer = new RoundMessage(MessageResult.Win) { SelectionArgs = pick, SelectedValue = 500, TotalWin = 1500 };
            answer.SetValue("States", new[] { "closed", "closed", "win_500" });

            var context = new MessageContext(answer);

            Assert.Equal(new[] { 2 }, answer.SelectionArgs.AllSelectedIndex);
            Assert.Equal("You won 500", context.EvalAsString("You won {SelectedValue}"));
            Assert.Equal(1500, context.Eval("{TotalWin}"));
            Assert.Equal("win_500", context.EvalAsEnumerable<string>("{States}").ElementAt(pick.Index));
        }

        [Fact]
        public void ActionAskingForAParameterTheAnswerLacksFails()
        {
            var context = new MessageContext(new RoundMessage(MessageResult.Win));

            Assert.Throws<MissingParameterException>(() => context.Eval("{Multiplier}"));
        }

        // What a round's buttons keep: a pick leaves the unpicked items; a restore makes every item pickable again.
        [Fact]
        public void PickedItemsLeaveThePickableOnesUntilRestored()
        {
            var info = new SelectionInfo(new[] { 0, 1, 2 }.ToList(), new[] { "a", "b", "c" }.ToList());

            info.Select(1, "b");
            Assert.Equal(new[] { 0, 2 }, info.NotSelectedIndex);
            Assert.Equal("b", info.CurrentSelectedId);

            info.RestoreDefaults(true);
            Assert.Equal(new[] { 0, 1, 2 }, info.NotSelectedIndex);
            Assert.Empty(info.AllSelectedId);
        }
    }
}
