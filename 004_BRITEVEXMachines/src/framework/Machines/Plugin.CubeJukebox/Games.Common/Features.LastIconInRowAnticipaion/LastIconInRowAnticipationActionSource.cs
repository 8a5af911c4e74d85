/*
 * Builds the animation actions for the last-icon-in-row anticipation feature under two named sets:
 * one to show or withdraw anticipations and one to hide them all. OnInitialize must run first,
 * because the presenters and the sound node are attached to the holder it looks up. AnimSetFunc
 * creates one presenter per icon position on first use and caches it across calls, while
 * HideSetFunc disposes every cached presenter, stops the sound and empties the cache. The sound
 * node is found once, in the first resource instance created, and is reused afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.AudioPlayers;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.LastIconInRowAnticipation {
	internal class LastIconInRowAnticipationActionSource : FeatureActionSourceBase {
		private readonly string _resourcePath;
		/// <summary>
		/// Keyed by icon position; entries persist between AnimSetFunc calls until HideSetFunc
		/// clears the dictionary.
		/// </summary>
		private readonly Dictionary<int, GameFieldPresenter.GameFieldPresenter> _gameFieldPresenters = new Dictionary<int, GameFieldPresenter.GameFieldPresenter>();
		private ContainerNode _holder;
		/// <summary>
		/// Taken from the first created resource instance and kept after the presenter cache is
		/// cleared, so later anticipations reuse the same node.
		/// </summary>
		private SoundPlayerNode _sound;

		public LastIconInRowAnticipationActionSource(string resourcePath) {
			_resourcePath = resourcePath;
		}

		protected override Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets() {
			return new Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> {
				{ "Anim Set", AnimSetFunc },
				{ "Hide Set", HideSetFunc }
			};
		}

		protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext) {
			_holder = featureInitializeContext.RootScene.BfSearch<ContainerNode>("anticipators_holder");
		}

		private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext) {
			var featureViewDto = (LastIconInRowDto)featureBuilderViewInfo.CurrentFeatureViewDto;
			var actionsBuilder = SeriesActionBuilder.CreateActionBuilder();
			foreach (var anticipatePosition in featureViewDto.AnticipateIconPositionInfos) {
				// A fresh resource instance is created only for positions without a cached
				// presenter, so repeated anticipations at one position share the instance.
				if (!_gameFieldPresenters.ContainsKey(anticipatePosition.Key.Position)) {
					var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(_resourcePath);
					resourceReference.Create();
					if (_sound == null) {
						_sound = resourceReference.Instance.BfSearch<ContainerNode>("missing_row_highlight").FindByType<SoundPlayerNode>().First();
					}

					_gameFieldPresenters.Add(anticipatePosition.Key.Position, new GameFieldPresenter.GameFieldPresenter(actionFeatureContext.PositionOnReelsDto, _holder, new ReferenceResourceProvider(resourceReference.Instance)));
					_gameFieldPresenters[anticipatePosition.Key.Position].Init();
				}
				// True means anticipate this icon (show and play the "show" animation); false
				// means a previous anticipation is withdrawn by resetting and disposing the
				// presenter, whose entry remains in the dictionary.
				if (anticipatePosition.Value) {
					actionsBuilder.Add(_gameFieldPresenters[anticipatePosition.Key.Position].Show("lastIconInRowAnticipation", anticipatePosition.Key));
					actionsBuilder.Add(_gameFieldPresenters[anticipatePosition.Key.Position].PlayAll("lastIconInRowAnticipation", "show"));
				} else {
					actionsBuilder.Add(_gameFieldPresenters[anticipatePosition.Key.Position].ShowReset("lastIconInRowAnticipation", anticipatePosition.Key));
					actionsBuilder.Add(_gameFieldPresenters[anticipatePosition.Key.Position].Dispose());
				}
			}

			// ReSharper disable once ImplicitlyCapturedClosure
			if (featureViewDto.AnticipateIconPositionInfos.Values.Any(v => v)) {
				// Checking the Initial player state avoids re-adding and restarting a sound that
				// an earlier call has already started.
				if (_sound.Player.State == PlayerState.Initial) {
					actionsBuilder.Add(new AddChildToHolderAction(_holder, _sound, true));
					actionsBuilder.Add(new PlaySoundAction(_sound));
				}
			}
			else {
				// With no positive entries, any running anticipation sound is stopped and
				// detached.
				RemoveSound(actionsBuilder);
			}
			return actionsBuilder.Build();
		}

		private AbstractIntervalAction HideSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext) {
			var featureViewDto = (LastIconInRowDto)featureBuilderViewInfo.CurrentFeatureViewDto;
			var actionsBuilder = SeriesActionBuilder.CreateActionBuilder();
			foreach (var anticipatePosition in featureViewDto.AnticipateIconPositionInfos) {
				// Positions never shown by AnimSetFunc have no presenter and are skipped.
				if (_gameFieldPresenters.ContainsKey(anticipatePosition.Key.Position)) {
					actionsBuilder.Add(_gameFieldPresenters[anticipatePosition.Key.Position].HideAll());
					actionsBuilder.Add(_gameFieldPresenters[anticipatePosition.Key.Position].Dispose());
				}
			}
			RemoveSound(actionsBuilder);
			// Cleared after the actions are queued; the built actions already hold their
			// presenters, and the next AnimSetFunc creates new resource instances.
			_gameFieldPresenters.Clear();
			return actionsBuilder.Build();
		}

		/// <summary>
		/// Does nothing when no resource instance was ever created, since the sound is only found
		/// during presenter creation.
		/// </summary>
		private void RemoveSound(IActionBuilder actionsBuilder) {
			if (_sound != null) {
				actionsBuilder.Add(new StopSoundAction(_sound));
				actionsBuilder.Add(new RemoveChildFromHolderAction(_sound, true));
			}
		}
	}
}
