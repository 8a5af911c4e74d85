using System;
using System.Collections.Generic;
using Evtero.Ext;
using Evtero.Src.Utils;
using Xunit;

namespace Renvatra.Tests.Evtero.Ext
{
    public class ExtensionsTests
    {
        [Fact]
        public void AmountsAreWrittenWithCommasWhateverTheCulture()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal("1,234,567", 1234567L.ToCommaSeparatedString());
                Assert.Equal("-1,000", (-1000).ToCommaSeparatedString());
                Assert.Equal("1,234.5", 1234.5.ToCommaSeparatedStringWithFractional());
                Assert.Equal("12", 12.0.ToCommaSeparatedStringWithFractional());
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ShortenedAmountsCutNotRoundToTheirDigits()
        {
            Assert.Equal("1.99M", 1999999L.ToShortenedString());
            Assert.Equal("999", 999L.ToShortenedString());
            Assert.Equal("1,234K", 1234567L.ToShortenedString(4, "#,0"));
            Assert.Equal("1,234,567", 1234567L.ToShortcutK(7));
            Assert.Equal("12,345K", 12345678L.ToShortcutK(7));
        }

        [Fact]
        public void UnixMillisecondsRoundTrip()
        {
            var time = new DateTime(2020, 5, 1, 12, 30, 0, DateTimeKind.Utc);

            Assert.Equal(1588336200000L, time.ToUnixTimeTotalMilliseconds());
            Assert.Equal(time, 1588336200000L.ToDateTime());
        }

        [Fact]
        public void EmptinessOfNullSequencesAndLazyOnes()
        {
            Assert.True(((List<int>)null).IsNullOrEmpty());
            Assert.True(new int[0].IsNullOrEmpty());
            Assert.False(Yield().IsNullOrEmpty());
            Assert.True("".IsNullOrEmpty());
        }

        private static IEnumerable<int> Yield()
        {
            yield return 1;
        }

        [Fact]
        public void ReelsAreVisitedByReelAndLine()
        {
            var seen = new List<string>();

            new List<List<int>> { new List<int> { 7, 8 }, new List<int> { 9 } }.Foreach((reel, line, value) => seen.Add(reel + ":" + line + "=" + value));

            Assert.Equal(new[] { "0:0=7", "0:1=8", "1:0=9" }, seen);
        }

        [Fact]
        public void GuardRefusesWorkOffTheGameThreadOnceItIsKnown()
        {
            Guard.Initialize(Environment.CurrentManagedThreadId);
            try
            {
                Guard.EnsureThread(Guard.ThreadType.GameThread);
                Exception error = null;
                var other = new System.Threading.Thread(() => error = Record.Exception(() => Guard.EnsureThread(Guard.ThreadType.Main)));
                other.Start();
                other.Join();

                Assert.IsType<InvalidOperationException>(error);
            }
            finally
            {
                Guard.Initialize(-1); // other tests run off this thread
            }
        }
    }
}
