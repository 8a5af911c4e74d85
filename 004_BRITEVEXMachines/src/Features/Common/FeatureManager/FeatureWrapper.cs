/*
 * Adapts an animation-driven feature to IFeature. The container builds data from each spin
 * response and creates the animation named after the feature, which plays on a named channel of
 * the animation player. Status moves to Ran when Run starts and back to Idle when the channel
 * finishes or TrySkip stops it, raising Started and Finished for the manager.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager
{
    using Components;
    using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;
    using Evtero.Actions.Interval;
    using Contracts;
    using BRITEVEX.AnimationPlayer.Contracts;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;

    public class FeatureWrapper : IFeature
    {
        private readonly string _featureName;
        private readonly string _channelName;
        public FeatureIdentifier Identifier { get; }

        private IContainer _container;
        private IChannelControllable _animationPlayer;

        public FeatureStatus Status { get; }

        public FeatureWrapper(string channelName, string featureName, int featureId = 0)
        {
            _channelName = channelName;
            _featureName = featureName;

            Identifier = new FeatureIdentifier(featureName, featureId);
            Status = new FeatureStatus();
        }

        /// <summary>
        /// Must be called before OnSpinResponse, Run or TrySkip, which use the container and player
        /// without checks.
        /// </summary>
        public void OnInitialize(IContainer container, IChannelControllable animationPlayer)
        {
            _container = container;
            _animationPlayer = animationPlayer;
        }

        public void OnSpinResponse(SpinResponseEx spinResponse)
        {
            _container.Build(spinResponse);
        }

        public void Run()
        {
            // Set before playback, so Started fires before the animation is created.
            Status.State = FeatureState.Ran;
            var animation = _container.CreateAnimationById(_featureName);
            _animationPlayer.AddInChannel(_channelName, animation);
            // Registered on each Run; setting Idle raises Finished only if the state is still Ran.
            _animationPlayer.RegisterOnChannelFinished(_channelName, _ => { Status.State = FeatureState.Idle; });
            _animationPlayer.PlayChannel(_channelName);
        }

        public void TrySkip()
        {
            _animationPlayer.StopChannel(_channelName);
            // If the channel-finished callback already set Idle, this assignment changes nothing
            // and raises no event.
            Status.State = FeatureState.Idle;
        }
    }
}
