using System;
using System.Threading.Tasks;
using Core.Utils;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
using IconReplaceContext = BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement.IconReplaceContext;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	/// <summary>
	/// Base state machine for multiultigame with data driven featuring
	/// </summary>
	[Obsolete("use MultiEngineDataDrivenGameStateMachineWithValidatorComponent instead")]
	public class MultiEngineDataDrivenGameStateMachineComponent : MultiEngineGameStateMachineComponent
	{
		private readonly FeatureManagerComponent _featureManagerComponent;
		private readonly IAnalyzeResponse _featureBuilderComponent;

		public MultiEngineDataDrivenGameStateMachineComponent(ServiceComponentsHolder serviceComponentsHolder,
			MultiEngineServiceComponentsHolder multiEngineServiceComponentsHolder, IAnalyzeResponse featureBuilderComponent,
			ICommandFactory commandFactory, FeatureManagerComponent featureManagerComponent) : base(serviceComponentsHolder, multiEngineServiceComponentsHolder,
				commandFactory, featureManagerComponent)
		{
			_featureBuilderComponent = featureBuilderComponent;
			_featureManagerComponent = multiEngineServiceComponentsHolder.FeatureManagerComponent;
		}

		public IIconReplacer IconReplacer
		{
			get;
			set;
		}

		protected override void OnStart()
		{
			base.OnStart();
			StateMachine.InitGame.Entering += InitGameOnEntering;
		}

		protected override void OnStop()
		{
			StateMachine.InitGame.Entering -= InitGameOnEntering;
			base.OnStop();
		}

		/// <summary>
		/// Try to replace icons in current response on the server side, if icon replacing is required
		/// </summary>
		/// <param name="response">Server response</param>
		/// <returns>Result of the operation. True if replce was right, false elsewhere</returns>
		protected override bool TryIconReplacement(SpinResponseEx response)
		{
			if (IconReplacer != null)
			{
				return IconReplacer.TryReplaceIcons(new IconReplaceContext(response.ViewReels, response, ReelEngineComponent, 0));
			}
			return base.TryIconReplacement(response);
		}

		protected override async Task AnalyzeResponseTrackMultisession(SpinResponseEx currentResponse)
		{
			await base.AnalyzeResponseTrackMultisession(currentResponse);
			if (NeedCheckMultisession)
			{
				if (!NeedInterruptSession(currentResponse, StateMachine.MakeRequest.CurrentResponse ?? StartGameResponse))
				{
					await
						TaskUtils.Run(
							() =>
								_featureBuilderComponent.AnalyzeResponse(currentResponse, GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse),
							DisposeToken);
				}
			}
		}

		protected virtual void InitGameOnEntering()
		{
			ProccessMultiEngine(StartGameResponse, GameFieldMode.NextGameField);
		}

		protected override void PrepareViewReelForNextReel(int engineIndex, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, System.Collections.Generic.List<Line> winLines, SpinResponseEx spinResponseEx)
		{
			base.PrepareViewReelForNextReel(engineIndex, viewReels, winLines, spinResponseEx);
			ReplaceDrawIconByReelEngine(engineIndex, ResponseHolder.SubViewReels[engineIndex]);
		}

		protected override void PrepareViewReelsForStartSlot(int engineIndex, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, System.Collections.Generic.List<Line> winLines, SpinResponseEx spinResponseEx)
		{
			base.PrepareViewReelsForStartSlot(engineIndex, viewReels, winLines, spinResponseEx);
			ReplaceDrawIconByReelEngine(engineIndex, ResponseHolder.SubViewReels[engineIndex]);
		}

		/// <summary>
		/// Replace draw icons on the grid with the reel engine of the given engine index.
		/// It's only client logic, to display draw icons from client side grids, if there is no strict server info about drawing icons
		/// </summary>
		/// <param name="engineIndex">Index of the engine whose reel engine does the replacement</param>
		/// <param name="viewReels">Grid, returned from server</param>
		protected virtual void ReplaceDrawIconByReelEngine(int engineIndex, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels)
		{
			new ReplaceIconsEntitiesOnViewReelsCommand(ReelEngineComponent.ReelEngines[engineIndex], viewReels).Execute();
		}
	}
}
