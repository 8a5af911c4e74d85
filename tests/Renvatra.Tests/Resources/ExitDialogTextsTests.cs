using BRITEVEX.Shared.Resources;
using Xunit;

namespace Renvatra.Tests.Resources
{
    // MainActivity's exit dialog (the back key where the game does not take it) reads its texts from the embedded AppResources.
    public class ExitDialogTextsTests
    {
        [Fact]
        public void The_exit_dialog_has_its_title_message_and_buttons()
        {
            Assert.Equal("Exit Renvatra?", AppResources.ExitRenvatra);
            Assert.Equal("Do you want to exit Renvatra?", AppResources.ExitAppInfo);
            Assert.Equal("Yes", AppResources.Yes);
            Assert.Equal("No", AppResources.No);
        }
    }
}
