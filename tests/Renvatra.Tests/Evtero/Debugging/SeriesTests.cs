/*
 * Checks Series, a capacity-bound buffer of samples read from a callback, with its oldest-first
 * indexing and its Low/High range.
 */
using global::Evtero.Ext.Debugging;
using Xunit;

namespace Renvatra.Tests.Evtero.Debugging
{
    public class SeriesTests
    {
        [Fact]
        public void KeepsTheLastSamplesOldestFirstAndSpansThemUnlessABoundIsSet()
        {
            int value = 0;
            // The callback returns 10, 20, 30 and so on, one step per call, so five samples at
            // capacity 3 leave 30, 40 and 50.
            var series = new Series(3, () => ++value * 10);
            for (int i = 0; i < 5; i++)
                series.Sample();

            Assert.Equal(3, series.Count);
            Assert.Equal(new[] { 30f, 40f, 50f }, new[] { series[0], series[1], series[2] });
            Assert.Equal(30f, series.Low);
            Assert.Equal(50f, series.High);

            series.MinValue = 0;
            Assert.Equal(0f, series.Low);
        }
    }
}
