/*
 * Plays a randomly chosen reaction sound when the reels stop on a win worth at least Multiplier
 * times the total bet. At initialisation, the object loaded from Path is added to the root scene,
 * and the first component of each child scene object becomes a candidate sound. OnStart and OnStop
 * add the root to the tickable tree, remove it again, and subscribe to or unsubscribe from the
 * stop state. Subclasses can override Path, the threshold check or the reel-stop handler, or call
 * InitEmotionsRoot to use a named sub-node as the root.
 */
using System;
using System.Linq;
using Autofac.Util;
using Evtero;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
	public class EmotionsGameComponent:SlotComponentBase
	{
		/// <summary>
		/// This is the threshold factor. With TotalBet 2 and Multiplier 4, only wins of 8 or more
		/// play a sound.
		/// </summary>
		protected int Multiplier = 4;
		private readonly Game _game;
		private readonly BetManager _betManager;
		private SceneObject _emotionsRoot;
		private SoundEffectSceneObject[] _emotions;

		private SoundEffectSceneObject _currentEmotion;

		protected virtual string Path { get { return "emotions.object"; } }

		public EmotionsGameComponent(Game game, BetManager betManager)
		{
			_game = game;
			_betManager = betManager;
		}

		public override void Load(IResourceBuilder resourceBuilder)
		{
			resourceBuilder.Build<SceneObject>(Path);
		}

		protected override void OnInitialize()
		{
			_emotionsRoot = ResourceManager.Get<SceneObject>(Path);
			GameEnvironment.RootScene.AddChild(_emotionsRoot);

			// Takes only the first component of each child. If that component is not a
			// SoundEffectSceneObject, the array entry is null.
			_emotions = _emotionsRoot.Components.All.OfType<SceneObject>().Select(s => s.Components.All[0] as SoundEffectSceneObject).ToArray();
		}

		protected SceneObject EmotionsRoot
		{
			get { return _emotionsRoot; }
		}

		protected void InitEmotionsRoot(string rootId)
		{
			var resource = ResourceManager.Get<SceneObject>(Path);
			// Uses the loaded resource itself when its Id matches rootId; otherwise it searches
			// breadth-first below it. A failed search throws instead of leaving a null root.
			_emotionsRoot = resource.Id == rootId ? resource : resource.BFSearch<SceneObject>(rootId);
			if (_emotionsRoot == null)
				throw new InvalidOperationException(string.Format("EmotionsGameComponent: no '{0}' in '{1}'", rootId, Path));

			_emotions = _emotionsRoot.Components.All.OfType<SceneObject>().Select(s => s.Components.All[0] as SoundEffectSceneObject).ToArray();
		}

		protected override void OnStart()
		{
			GameEnvironment.TickableObject.AddChild(_emotionsRoot);
			StateMachine.Stop.ParamedEntered += OnReelStop;
		}

		protected override void OnStop()
		{
			GameEnvironment.TickableObject.RemoveChild(_emotionsRoot);
			StateMachine.Stop.ParamedEntered -= OnReelStop;
		}

		protected virtual void OnReelStop(SpinResponseEx current, SpinResponseEx previous)
		{
			Play(current.WinAmount);
		}

		protected virtual bool ShouldPlaySound(double winAmount)
		{
			return winAmount >= _betManager.TotalBet * Multiplier;
		}

		protected void Play(double winAmount)
		{
			if (!ShouldPlaySound(winAmount))
				return;

			// Stops the previously chosen sound, so reactions from this component don't overlap.
			if (_currentEmotion != null)
				_currentEmotion.Stop();

			// The index is drawn from _game.Random, bounded by the number of sounds. Nothing stops
			// the same sound from being picked twice in a row.
			_currentEmotion = _emotions[_game.Random.Next(_emotions.Length)];
			_currentEmotion.Play();
		}
	}
}
