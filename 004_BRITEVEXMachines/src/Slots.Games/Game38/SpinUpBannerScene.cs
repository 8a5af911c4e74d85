/*
 * Drives a banner scene by posting state machine events to its background, foreground, bubble
 * group, eight bubbles and particle object. The current season index builds the state name
 * "season_N", which the background, bubble group and particle use; bubbles use "bubble_season_N"
 * and "default". NextSeason cycles seasons 0 to 3. PopBubble hides one bubble and plays the
 * particle at that bubble's position.
 */
using System.Linq;
using Evtero.Ext;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpBannerScene
	{
		/// <summary>
		/// Bubbles are looked up as bubble_0 through bubble_7, so valid bubble indices run from 0
		/// to 7.
		/// </summary>
		public const int BubbleCount = 8;

		private const int LastSeason = 3;
		private const string LastSeasonState = "season_4";

		private readonly SceneObject _banner;
		private readonly SceneObject _background;
		private readonly SceneObject _foreground;
		private readonly SceneObject _bubbles;
		private readonly SceneObject _particle;
		private readonly SceneObject[] _bubble = new SceneObject[BubbleCount];

		private int _season;
		private string _seasonState = string.Empty;

		/// <summary>
		/// This returns the array itself, not a copy.
		/// </summary>
		public SceneObject[] Bubble => _bubble;

		public SpinUpBannerScene (SceneObject banner)
		{
			_banner = banner;
			_background = _banner.FindById<SceneObject> ("bg");
			_foreground = _banner.FindById<SceneObject> ("foreground");
			_bubbles = _banner.FindById<SceneObject> ("bubles");
			_particle = _banner.FindById<SceneObject> ("anim");

			for (var i = 0; i < BubbleCount; i++) {
				_bubble[i] = _bubbles.FindById<SceneObject> ("bubble_" + i);
			}
		}

		public void Initialize (int season, params int[] excluded)
		{
			ShowSeason (season);
			// Only an explicit null skips the bubbles. Calling Initialize(season) passes an empty
			// array, so every bubble is shown.
			if (excluded == null) {
				return;
			}
			ShowBubbles (excluded);
		}

		public void Disable ()
		{
			HideBubbles ();
			_background.PostStateMachineEvent ("default");
		}

		/// <summary>
		/// An index outside 0 to 7 throws. The particle takes the current season state name.
		/// </summary>
		public void PopBubble (int bubble)
		{
			_bubble[bubble].PostStateMachineEvent ("default");
			_particle.Model.Position = _bubble[bubble].Model.Position;
			_particle.PostStateMachineEvent (_seasonState);
		}

		public void NextSeason ()
		{
			// From season 3, the increment gives 4, which is greater than 3, so the season wraps
			// to 0.
			if (++_season > LastSeason)
				_season = 0;

			_seasonState = "season_" + _season;
			// On the wrap to season 0, the foreground gets "season_4". In every other case it gets
			// the current season name.
			_foreground.PostStateMachineEvent (_season == 0 ? LastSeasonState : _seasonState);
			// No exclusions are passed, so every bubble is reshown for the new season.
			ShowBubbles ();
			_background.PostStateMachineEvent (_seasonState);
		}

		public float GetSwitchSeasonDuration ()
		{
			// Looks up the foreground's duration for the current season state name.
			return _foreground.FindStateDuration (_seasonState);
		}

		private void ShowBubbles (params int[] excluded)
		{
			_bubbles.PostStateMachineEvent (_seasonState);

			for (var i = 0; i < BubbleCount; i++)
				if (excluded.Contains (i))
					_bubble[i].PostStateMachineEvent ("default");
				else
					_bubble[i].PostStateMachineEvent ("bubble_" + _seasonState);
		}

		private void HideBubbles ()
		{
			_bubbles.PostStateMachineEvent ("default");
			foreach (var th in _bubble) th.PostStateMachineEvent ("default");
		}

		private void ShowSeason (int season)
		{
			_season = season;
			_seasonState = "season_" + _season;
			_background.PostStateMachineEvent (_seasonState);
		}
	}
}
