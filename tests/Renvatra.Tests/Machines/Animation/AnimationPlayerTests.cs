/*
 * A hand-driven IFramePulse feeds elapsed milliseconds to AnimationPlayer. EmptyActions of set
 * durations, logging their Beginning and Done, reveal the order in which a channel's actions run.
 * The tests also cover how a pause holds a channel still and how a stop drops its actions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Evtero;
using Evtero.Actions;
using BRITEVEX.AnimationPlayer.Implementations;
using BRITEVEX.AnimationPlayer.Types;
using Xunit;

namespace Renvatra.Tests.Machines.Animation
{
    public class AnimationPlayerTests
    {
        /// <summary>
        /// Frame raises FramePulsate with the elapsed milliseconds, and does nothing while no one
        /// is subscribed.
        /// </summary>
        private class Pulse : IFramePulse
        {
            public event Action<float> FramePulsate;

            public void Frame(float milliseconds)
            {
                FramePulsate?.Invoke(milliseconds);
            }
        }

        private static EmptyAction Logged(List<string> log, string name, float duration)
        {
            var action = new EmptyAction(duration);
            action.Beginning += () => log.Add(name + " begins");
            action.Done += () => log.Add(name + " done");
            return action;
        }

        [Fact]
        public void AChannelPlaysItsActionsInOrderOnFramesAndThenFinishes()
        {
            var pulse = new Pulse();
            var log = new List<string>();
            // The player is set playing before channels are added and started.
            var player = new AnimationPlayer(pulse, 5, null);
            player.Play();
            player.AddInChannel("intro", Logged(log, "a", 100));
            player.AddInChannel("intro", Logged(log, "b", 50));
            player.RegisterOnChannelFinished("intro", id => log.Add(id + " finished"));
            var state = player.GetChannelState("intro");

            player.PlayChannel("intro");
            // After 60 of a's 100 ms, a has begun but not ended.
            pulse.Frame(60);
            Assert.Equal(new[] { "a begins" }, log);
            Assert.Equal(ChannelStatus.Playing, state.Status);

            // At 120 and then 180 ms, a (100) and b (ending at 150) both complete, after which the
            // channel's finished callback runs once.
            pulse.Frame(60);
            pulse.Frame(60);
            Assert.Equal(new[] { "a begins", "a done", "b begins", "b done", "intro finished" }, log);
            Assert.Equal(ChannelStatus.Finished, state.Status);
        }

        [Fact]
        public void APausedPlayerHoldsItsChannelsStillAndAWaitEndsWhenTheChannelDoes()
        {
            var pulse = new Pulse();
            var player = new AnimationPlayer(pulse, 5, null);
            player.Play();
            // The returned task completes when the "click" channel finishes.
            var waiting = player.PlayAndWaitForChannelFinished("click", new EmptyAction(100), CancellationToken.None);

            player.Pause();
            // While paused, even a 500 ms frame does not advance the channel or the wait.
            pulse.Frame(500);
            Assert.Equal(ChannelStatus.Paused, player.GetChannelState("click").Status);
            Assert.False(waiting.IsCompleted);

            player.Resume();
            // After the resume, a 100 ms frame lets the wait complete successfully.
            pulse.Frame(100);
            Assert.True(waiting.IsCompletedSuccessfully);
        }

        [Fact]
        public void AStoppedChannelDropsItsActionsWithoutFinishing()
        {
            var pulse = new Pulse();
            var log = new List<string>();
            var player = new AnimationPlayer(pulse, 5, null);
            player.Play();
            player.AddInChannel("idle", Logged(log, "a", 100));
            player.RegisterOnChannelFinished("idle", id => log.Add(id + " finished"));
            player.PlayChannel("idle");
            pulse.Frame(10);

            player.StopChannel("idle");
            // After the stop, 200 ms more ends nothing: a never logs done, and no finished
            // callback runs.
            pulse.Frame(200);

            Assert.Equal(new[] { "a begins" }, log);
            Assert.Equal(ChannelStatus.Stopped, player.GetChannelState("idle").Status);
        }
    }
}
