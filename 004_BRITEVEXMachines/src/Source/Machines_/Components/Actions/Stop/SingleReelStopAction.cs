/*
 * Builds the full sequence for stopping one reel. The sequence waits the stop delay, then stops
 * the reel on its icons. When anticipation is on, it waits for the engine to report that reel
 * stopped and then starts an anticipator for each configured anticipation icon found on the reel.
 * When acceleration is on, it finally plays the acceleration sound and speeds up every later reel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Static;
using BRITEVEX.Machines.Constants;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Utils;


namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
		internal partial class SingleReelStopAction : BaseAction
		{
				readonly ReelEngine _engine;
				readonly int _reelId;
				readonly IEnumerable<int> _iconsOnReel;
				readonly int _stopDelay;
				readonly bool _showAnticipation;
				readonly IAnticipationConfig _config;
				readonly bool _accelerateReel;
				readonly IReelSoundModel _sounds;
				readonly IReelAnimationActivator _anticipatorActivators;


				internal SingleReelStopAction(ReelEngine engine, int reelId, IEnumerable<int> iconsOnReel, int stopDelay,
						bool showAnticipation, IAnticipationConfig config, bool accelerateReel, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators)
				{
						_engine = engine;
						_reelId = reelId;
						_iconsOnReel = iconsOnReel;
						_stopDelay = stopDelay;
						_showAnticipation = showAnticipation;
						_config = config;
						_accelerateReel = accelerateReel;
						_sounds = sounds;
						_anticipatorActivators = anticipatorActivators;
				}

				/// <summary>
				/// Steps run in list order inside one SeriesAction, so the delay always comes
				/// before the stop, and any anticipators come after it.
				/// </summary>
				protected override AbstractIntervalAction Build()
				{
						List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();


						actions.Add(new DelayAction(_stopDelay));

						actions.Add(
								new ReelStopAction(
										_engine,
										_reelId,
										_iconsOnReel
								)
						);

						if (_showAnticipation) {
								// Waiting for the stop event before the anticipators keeps their
								// animations and sounds from starting while the reel is still
								// spinning.
								actions.Add(new WaitForReelStop(_engine, _reelId));
								// Each anticipation icon is checked on its own, so two icons on
								// the reel give two activator-and-sound pairs, in config order.
								for (int i = 0; i < _config.AnticipationIcons.Length; i++) {
										actions.AddRange(ShowAnticipator(i));
								}
						}

						if (_accelerateReel) {
								// Only the vertical component is set, from AnticipatedSpinSpeed;
								// the horizontal velocity is zero.
								Vector2D velocity = new Vector2D(0, _config.AnticipatedSpinSpeed);
								actions.Add(new PlaySoundAction(_sounds.GetReelAccelerationSound()));
								actions.Add(
										new ChangeVelocityFromReelAction(
												_engine,
												_reelId,
												velocity,
												_config.AcceleratedDuration
										)
								);
						}

						return new SeriesAction(actions);
				}

				/// <summary>
				/// Returns an empty list when the icon is missing, so Build can add the result
				/// without checking it.
				/// </summary>
				protected IEnumerable<AbstractIntervalAction> ShowAnticipator(int index)
				{
						var actions = new List<AbstractIntervalAction>();

						int anticipatedIconId = _config.AnticipationIcons[index];
						if (!_iconsOnReel.Contains(anticipatedIconId)) {
								return actions;
						}

						// IndexOf finds the first match only: for reel icons {3, 7, 3} and
						// anticipated icon 3, the position is 0.
						int iconPosition = _iconsOnReel.ToList().IndexOf(anticipatedIconId);
						// The position and index are captured now and used when the action runs;
						// index also selects the anticipator sound on the next line.
						actions.Add(new FuncAction(() => _anticipatorActivators.Start(new ReelActivatorParameters(_reelId, iconPosition, anticipatedIconId, index)), true));
						actions.Add(new PlaySoundAction(_sounds.GetAnticipatorSound(_reelId, index)));

						return actions;
				}
		}
}
