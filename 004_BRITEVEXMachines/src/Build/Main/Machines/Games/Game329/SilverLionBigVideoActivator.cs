/*
 * Drives the super stack overlay. `Start` shifts the multiplier container, and for icons not in
 * `HighIcons` the low-icon background, by the reel offset, posts their state events and starts the
 * big video scene object. `Stop` posts "default" to both overlays and stops the video. Initial
 * positions are captured once, so each `Start` offsets from them and offsets do not pile up across
 * calls.
 */
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
	internal class SilverLionBigVideoActivator : IReelAnimationActivator
	{
        /// <summary>
        /// The templates are filled from parameter values, so an `AnimationNumber` of 3 posts "x3"
        /// to the amount object.
        /// </summary>
        private const string AmountStateTemplate = "x{0}";
        private const string DefaultStateTemplate = "default";
		private const string MultStateTemplate = "multip_{0}_{1}";
		private const string BgStateTemplate = "show_{0}";

        private readonly SilverLionBigVideoSceneObject _bigVideo;
		private readonly SceneObject _multContainer, _multAmount;
		private readonly SceneObject _lowIconBg;
		private readonly Vector2D _symbolSize;
		private readonly Vector2D _multInitPosition;
		private readonly Vector2D _bgInitPosition;

        public ReelEngine Engine { get; set; }

		public SilverLionBigVideoActivator (SilverLionBigVideoSceneObject silverLionBigVideo, SceneObject multiplier,
		                                          SceneObject lowIconBg, Vector2D symbolSize)
		{
			_bigVideo = silverLionBigVideo;
			_multContainer = multiplier;
			_lowIconBg = lowIconBg;
			_symbolSize = symbolSize;

			_multInitPosition = _multContainer.Model.Position;
			_bgInitPosition = _lowIconBg.Model.Position;

		    // The amount display is the child with id "size" inside the multiplier container.
		    _multAmount = multiplier.FindById<SceneObject>("size");
		}

		public void Start (IReelActivatorParameters parameters)
		{
            // With a symbol width of 200 and reel 2, dx is (400, 0).
            var dx = new Vector2D(_symbolSize.X * parameters.ReelNumber, 0f);

		    if (!SilverLionUtils.HighIcons.Contains(parameters.IconIndex))
		    {
		        _lowIconBg.Model.Position = _bgInitPosition + dx;
		        _lowIconBg.PostStateMachineEvent(string.Format(BgStateTemplate, parameters.IconPosition));
		    }
            
		    _multAmount.PostStateMachineEvent(string.Format(AmountStateTemplate, parameters.AnimationNumber));

            _multContainer.PostStateMachineEvent(
				string.Format(MultStateTemplate, parameters.IconIndex,
							  parameters.IconPosition));
			_multContainer.Model.Position = _multInitPosition + dx;
			_bigVideo.Start (parameters);
		}

		public void Stop (IReelActivatorParameters parameters)
		{
			// Only states are reset; positions stay until the next `Start` overwrites them.
			_multContainer.PostStateMachineEvent (DefaultStateTemplate);
			_lowIconBg.PostStateMachineEvent(DefaultStateTemplate);
			_bigVideo.Stop (parameters);
		}

		/// <summary>
		/// The parameters are ignored; every stack uses the video's single `Duration`.
		/// </summary>
		public float AnimationDuration (IReelActivatorParameters parameters)
		{
			return _bigVideo.Duration;
		}
	}
}
