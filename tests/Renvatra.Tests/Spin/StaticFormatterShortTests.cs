using SM.TextValueFormatter.Implementation;
using Xunit;

namespace Renvatra.Tests.Spin
{
    public class StaticFormatterShortTests
    {
        // As SlotEngineExt.StrToFormat uses it: the text's own format, or a "$F<n>" code found in the text.
        [Fact]
        public void NumbersTakeTheFormatOrTheShortCode()
        {
            var formatter = new StaticFormatterShort("#,0");

            Assert.Equal("2,500", formatter.GetFormat(2500));
            Assert.Equal("1.25M", formatter.GetFormat(1250000, "$F3"));
            Assert.Equal("950", formatter.GetFormat(950, "$F3"));
            Assert.Equal("1999.99K", formatter.GetFormat(1999999, "$F4"));
            Assert.Equal("-12.5K", formatter.GetFormat(-12500, "$F2"));
        }
    }
}
