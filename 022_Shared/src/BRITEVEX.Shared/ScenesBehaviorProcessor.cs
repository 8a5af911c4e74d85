/*
 * Attaches scene behaviours to UI resources: for each resource it tries TrackLandscapeBehavior and
 * then ScaleBehavior, and each behaviour the base class attaches is passed to the scene's
 * AddOwnership.
 */
using ContentSystem.Scenes;
using Core.AssetsWithRemoteBadge;
using Evtero.Content;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared
{
	using IDisposableOwner = ContentSystem.Scenes.IDisposableOwner;
	public class SceneBehaviorProcessor : SceneBehaviorProcessorBase, IUiControlProcessor
	{
		public SceneBehaviorProcessor(ISceneBehaviorResolver resolver) : base(resolver)
		{
		}

		public void Process<T>(T resource, object tag) where T : IDisposableOwner
		{
			TryAttachBehavior<TrackLandscapeBehavior>(resource);
			TryAttachBehavior<ScaleBehavior>(resource);
		}

		private void TryAttachBehavior<TSceneBehavior>(IDisposableOwner scene) where TSceneBehavior : ISceneBehavior
		{
			// Scenes that don't implement the target interface for this behaviour type are skipped
			// without error.
			if (!(scene is ISceneBehaviorTarget<TSceneBehavior> behaviorTarget))
			{
				return;
			}

			if (TryAttachBehavior(behaviorTarget, out var behavior))
			{
				scene.AddOwnership(behavior);
			}
		}
	}
}
