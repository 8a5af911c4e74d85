/*
 * Checks how a CommandFactory built over an Autofac container resolves a command and runs it under
 * a cancellation token. Each test builds its own container through Factory, which registers a
 * counting fake gift-card service and the limit-check command, then calls Execute with a lambda
 * that invokes the command. The fake's Calls counter shows whether the command reached the
 * service: one call on a normal run and none when the token is already cancelled. Its Error field
 * makes the call throw, so the failure path can be checked.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Gifts.Command.Gift;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class CommandFactoryTests
    {
        /// <summary>
        /// LimitReached counts the call before it checks Error, so a throwing call still counts;
        /// without an error it answers true.
        /// </summary>
        private class GiftCardService : IGiftCardService
        {
            public int Calls;
            public Exception Error;

            public Task<bool> LimitReached()
            {
                Calls++;
                if (Error != null)
                    throw Error;
                return Task.FromResult(true);
            }

            public Task SendCards(string[] friendIds, int[] cardIds) => Task.CompletedTask;
        }

        /// <summary>
        /// Each call builds a new container, so no test sees another test's registrations or
        /// service instance.
        /// </summary>
        private static ICommandFactory Factory(GiftCardService service)
        {
            var builder = new ContainerBuilder();
            builder.RegisterInstance(service).As<IGiftCardService>();
            builder.RegisterType<CheckGiftCardLimitCommand>().As<ICheckGiftCardLimitCommand>();
            return new CommandFactory(builder.Build());
        }

        [Fact]
        public async Task A_command_from_the_factory_runs_and_its_result_is_completed()
        {
            var service = new GiftCardService();

            // Execute takes the command interface and the result type as type arguments and
            // returns a wrapper with IsCompleted and Result rather than a bare bool.
            var result = await Factory(service).Execute<ICheckGiftCardLimitCommand, bool>(c => c.Execute(), CancellationToken.None);

            Assert.True(result.IsCompleted);
            Assert.True(result.Result);
            Assert.Equal(1, service.Calls);
        }

        [Fact]
        public async Task A_cancelled_token_gives_a_cancelled_result_without_running_the_command()
        {
            var service = new GiftCardService();

            var result = await Factory(service).Execute<ICheckGiftCardLimitCommand, bool>(c => c.Execute(), new CancellationToken(true));

            Assert.True(result.IsCancelled);
            // A cancelled result holds no value, so reading Result throws
            // InvalidOperationException instead of giving a default.
            Assert.Throws<InvalidOperationException>(() => result.Result);
            Assert.Equal(0, service.Calls);
        }

        [Fact]
        public async Task The_command_error_reaches_the_caller()
        {
            var service = new GiftCardService { Error = new TimeoutException("gift server") };

            // The error is expected to come out of the awaited Execute with its own type and
            // message, not as a failed result.
            var error = await Assert.ThrowsAsync<TimeoutException>(() => Factory(service).Execute<ICheckGiftCardLimitCommand, bool>(c => c.Execute(), CancellationToken.None));

            Assert.Equal("gift server", error.Message);
        }
    }
}
