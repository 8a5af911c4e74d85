using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class FlowTests
    {
        [Fact]
        public async Task Steps_run_in_order_including_a_nested_flow()
        {
            var ran = new List<string>();
            var nested = new Flow(CancellationToken.None, "nested").WithVoid(() => ran.Add("nested"), "nested step");

            await new Flow(CancellationToken.None, "login")
                .WithTask(async () => { await Task.Yield(); ran.Add("first"); }, "first")
                .WithFlow(nested, "nested")
                .WithVoid(() => ran.Add("last"), "last")
                .Run();

            Assert.Equal(new[] { "first", "nested", "last" }, ran);
        }

        [Fact]
        public async Task A_failing_step_stops_the_flow_with_its_exception_and_a_stop_ends_it_quietly()
        {
            var ran = new List<string>();
            var failing = new Flow(CancellationToken.None, "failing")
                .WithVoid(() => throw new InvalidOperationException("popup failed"), "popup")
                .WithVoid(() => ran.Add("after failure"), "next");
            var stop = new CancellationTokenSource();
            var stopped = new Flow(stop.Token, "stopped")
                .WithVoid(() => stop.Cancel(), "closing controller")
                .WithVoid(() => ran.Add("after stop"), "next");

            var error = await Assert.ThrowsAsync<InvalidOperationException>(failing.Run);
            await stopped.Run();

            Assert.Equal("popup failed", error.Message);
            Assert.Empty(ran);
        }
    }
}
