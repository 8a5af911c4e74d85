/*
 * A game state machine component that hands spin responses to a feature analyzer and, optionally,
 * to a custom icon replacer. AnalyzeResponse runs the analyzer through TaskUtils.Run bound to the
 * dispose token. It passes both the given response and the state machine's current response.
 * TryIconReplacement uses IconReplacer when one is set and the base behavior otherwise.
 */
using System.Threading.Tasks;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    [System.Obsolete("use DataDrivenStateMachineWithValidatorComponent instead")]
    public class DataDrivenGameStateMachineComponent : GameStateMachineComponent
    {
        /// <summary>
        ///     Feather parser
        /// </summary>
        protected readonly IAnalyzeResponse FeatureBuilderComponent;

        public DataDrivenGameStateMachineComponent(ServiceComponentsHolder serviceComponentsHolder, IAnalyzeResponse featureBuilderComponent,
            ICommandFactory commandFactory,
            FeatureManagerComponent featureManagerComponent)
            : base(serviceComponentsHolder, commandFactory, featureManagerComponent)
        {
            FeatureBuilderComponent = featureBuilderComponent;
        }

        /// <summary>
        /// Optional: set it to replace icons with a custom replacer, or leave it null to keep the
        /// base replacement.
        /// </summary>
        public IIconReplacer IconReplacer { get; set; }

        protected override bool TryIconReplacement(SpinResponseEx response)
        {
            if (IconReplacer != null)
            {
                return IconReplacer.TryReplaceIcons(CreateIconReplaceContext(response));
            }
            else
            {
                return base.TryIconReplacement(response);
            }
        }

        protected override Task AnalyzeResponse(SpinResponseEx currentResponse)
        {
            return Core.Utils.TaskUtils.Run(() =>
            {
                FeatureBuilderComponent.AnalyzeResponse(currentResponse, GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse);
            }, DisposeToken);
        }

        private IconReplaceContext CreateIconReplaceContext(SpinResponseEx response)
        {
            // The context carries the response's view reels, the response itself and the
            // component's Switcher, with 0 as its last argument.
            return new IconReplaceContext(response.ViewReels, response, Switcher, 0);
        }
    }
}
