/*
 * Plays the first SoundPlayerNode under a control node by posting a start event to the node's
 * state machine. It posts an end event when playback stops. The node is fetched from a delegate
 * and checked on the first Update, which starts, skips or restarts the sound. Completion comes
 * when playback finishes, or at once if the caller does not wait; End stops a sound still playing,
 * and OnFinished drops the held references.
 */
using System;
using Evtero.Actions.Interval;
using Evtero.AudioPlayers;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Logging;
using XLog;
using ILogger = XLog.ILogger;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	/// <summary>
	/// Проиграть звук на переходах состояний
	/// </summary>
	public class PlaySoundViaStatesAction : Evtero.Actions.Interval.AbstractIntervalAction
	{
		#region Constructors

		public PlaySoundViaStatesAction(string startStateId, string endStateId, Func<ControlNode> sceneObjectSource, bool shouldRestart = false, bool waitForSoundEnd = true, string debugText = "0")
		{
			if (string.IsNullOrEmpty(startStateId))
				throw new InvalidOperationException("PlaySoundViaStatesAction - StartStateId is null or empty.");

			if (string.IsNullOrEmpty(endStateId))
				throw new InvalidOperationException("PlaySoundViaStatesAction - EndStateId is null or empty.");

			if (sceneObjectSource == null)
				throw new InvalidOperationException("PlaySoundViaStatesAction - SceneObjectSource is null.");

			_debugText = debugText;
			_startStateId = startStateId;
			_endStateId = endStateId;
			_sceneObjectSource = sceneObjectSource;
			_shouldRestart = shouldRestart;
			_waitForSoundEnd = waitForSoundEnd;
		}

		/// <summary>
		/// Short form with restart off; waitForSoundEnd is the negation of
		/// fallInstantlyOnStatesEnd.
		/// </summary>
		public PlaySoundViaStatesAction(string stateId, string emptyStateId, Func<ControlNode> soundControlNode, bool fallInstantlyOnStatesEnd)
			: this(stateId, emptyStateId, soundControlNode, false, !fallInstantlyOnStatesEnd)
		{
		}

		#endregion
		#region Overrides

		public override void End()
		{
			// Cleanup runs after base.End and only for a sound that started and is still awaited.
			// If Update never ran, nothing was started and nothing is posted.
			base.End();

			if (_isSoundStarted && !_isSoundFinished)
			{
				StopSound();
				_isSoundFinished = true;
				OnFinished();
			}
		}

		protected override bool Update(float elapsedtime, float lastupdatetime)
		{
			// Only the first update resolves, checks and starts the sound; later updates just poll
			// the flag set by the playback-finished handler.
			if (!_isSoundStarted)
			{
				_node = _sceneObjectSource();

				VerifySceneObject();

				PlaySound();
			}

			return _isSoundFinished;
		}

		#endregion

		#region Private

		/// <summary>
		/// Throws InvalidOperationException when the node is missing, when either state id is
		/// unknown to its state machine, or when it holds no SoundPlayerNode.
		/// </summary>
		private void VerifySceneObject()
		{
			if (_node == null)
				throw new InvalidOperationException("PlaySoundViaStatesAction - Node is null. " + _debugText);

			if (_node.StateMachine.FindStateById(_startStateId) == null)
				throw new InvalidOperationException($"PlaySoundViaStatesAction - StartState '{_startStateId}' doesn't exist in Node '{_node.Id}'.");

			if (_node.StateMachine.FindStateById(_endStateId) == null)
				throw new InvalidOperationException($"PlaySoundViaStatesAction - EndState '{_endStateId}' doesn't exist in Node '{_node.Id}'.");

			var soundNodes = _node.FindByType<SoundPlayerNode>();

			if (soundNodes == null || soundNodes.Count == 0)
				throw new InvalidOperationException($"PlaySoundViaStatesAction - There are no BaseSoundSceneObject children in Node '{_node.Id}'.");
		}

		private void PlaySound()
		{
			var soundNodes = _node.FindByType<SoundPlayerNode>();

			_baseSoundNode = soundNodes[0];

			// A sound that is already playing is either stopped first (shouldRestart) and started
			// again below, or left playing while this action counts itself done at once.
			if (_baseSoundNode.Player.State != PlayerState.Stopped)
			{
				if (_shouldRestart)
				{
					StopSound();
				}
				else
				{
					_isSoundStarted = true;
					_isSoundFinished = true;
					OnFinished();
					return;
				}
			}

			// Starting is allowed only while fewer voices are in use than the platform's
			// SoundSources limit. Once the limit is reached, the action completes without sound
			// and logs an error.
			if (_node.Game.AudioSupport.VoiceManager.UsedVoicesCount < _node.Game.Platform.Options.SoundSources)
			{
				_baseSoundNode.Player.PlayingFinished += PlayerOnPlayingFinished;
				_node.PostStateMachineEvent(_startStateId);
				_isSoundStarted = true;

				// Without waiting, the action completes now but stays subscribed, so when playback
				// ends the handler still stops the node and posts the end state.
				if (_waitForSoundEnd == false)
					_isSoundFinished = true;
			}
			else
			{
				_isSoundFinished = true;
				LogManager.Default.GetLogger(nameof(PlaySoundViaStatesAction)).Error(LogCategory.Machine, $"Sound '{_baseSoundNode.Id}' cannot start because sound sources ended. '{_node.Game.AudioSupport.VoiceManager.UsedVoicesCount}' of '{_node.Game.Platform.Options.SoundSources}' sources are busy", null);
			}
		}

		private void StopSound()
		{
			// Removing the handler before Stop keeps it from being invoked for this stop.
			_baseSoundNode.Player.PlayingFinished -= PlayerOnPlayingFinished;
			_baseSoundNode.Stop();
			_node.PostStateMachineEvent(_endStateId);
		}

		private void PlayerOnPlayingFinished()
		{
			StopSound();
			if (_waitForSoundEnd)
				_isSoundFinished = true;

			OnFinished();
		}

		private void OnFinished()
		{
			_sceneObjectSource = null;
			_baseSoundNode = null;
			_node = null;
		}

		#endregion
		#region Private fields

		private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(PlaySoundViaStatesAction));

		private readonly string _startStateId;
		private readonly string _endStateId;
		private Func<ControlNode> _sceneObjectSource;
		private readonly bool _shouldRestart;
		private readonly bool _waitForSoundEnd;

		private bool _isSoundStarted;
		private bool _isSoundFinished;
		private string _debugText;

		private SoundPlayerNode _baseSoundNode;
		private ControlNode _node;

		#endregion
	}
}
