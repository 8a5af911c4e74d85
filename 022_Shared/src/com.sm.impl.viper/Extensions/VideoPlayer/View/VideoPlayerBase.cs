/*
 * Common base for the video players: a container node holding the init time limit fixed at
 * construction and a StopToken that subclasses set during initialization. ToString returns
 * PlayerType for log messages.
 */
using System.Threading;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.VideoPlayer.View
{
    public abstract class VideoPlayerBase : ContainerNode
    {
        protected readonly int MaxInitTime;
        protected CancellationToken StopToken;

        public abstract VideoPlayerType PlayerType { get; }

        protected VideoPlayerBase(Game game, int maxInitTime) : base(game, 0)
        {
            MaxInitTime = maxInitTime;
        }

        public override string ToString() => PlayerType.ToString();

        public AbstractNode PlayerNode => this;
    }
}
