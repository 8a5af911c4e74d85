/*
 * Wraps the flying particle scene object. Each method sets the child text and posts a state event,
 * so one call both labels the particle and switches its look; the caller places it through
 * Position and moves Source.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpParticleScene
	{
		private readonly SceneObject _particle;
		private readonly TextSceneObject _text;

		public SpinUpParticleScene(SceneObject particle)
		{
			_particle = particle;

			_text = _particle.FindById<TextSceneObject>("text");
		}

		public Vector2D Position
		{
			set
			{
				_particle.Model.Position = value;
			}
		}

		public SceneObject Source
		{
			get { return _particle; }
		}

		/// <summary>
		/// Returns the particle to its default state with empty text after each flight.
		/// </summary>
		public void Reset()
		{
			_particle.PostStateMachineEvent("default");
			_text.Text = string.Empty;
		}

		public void Star()
		{
			_text.Text = string.Empty;
			_particle.PostStateMachineEvent("star");
		}

		public void Multiply(int multiplier)
		{
			_text.Text = multiplier.ToString();
			_particle.PostStateMachineEvent("multiply");
		}

		public void Spins(int spins)
		{
			_text.Text = spins.ToString();
			_particle.PostStateMachineEvent("freeSpins");
		}

		public void Coins(double coins)
		{
			_text.Text = coins.ToCommaSeparatedStringWithFractional();
			_particle.PostStateMachineEvent("coins");
		}
	}
}
