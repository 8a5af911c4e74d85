/*
 * Exposes the stop action's fields to subclasses as read-only protected properties, with no checks
 * or extra logic; each getter returns its backing field as it is.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
	internal partial class SingleReelStopAction
	{
		protected ReelEngine Engine
		{
			get { return _engine; }
		}

		protected int ReelId
		{
			get { return _reelId; }
		}

		/// <summary>
		/// Typed as IEnumerable&lt;int&gt;, so subclasses see the icon ids only as a sequence, but
		/// the getter returns the field's own object, not a copy.
		/// </summary>
		protected IEnumerable<int> IconsOnReel
		{
			get { return _iconsOnReel; }
		}

		protected int StopDelay
		{
			get { return _stopDelay; }
		}

		protected bool ShowAnticipation
		{
			get { return _showAnticipation; }
		}

		protected IAnticipationConfig Config
		{
			get { return _config; }
		}

		protected bool AccelerateReel
		{
			get { return _accelerateReel; }
		}

		protected IReelSoundModel Sounds
		{
			get { return _sounds; }
		}

		protected IReelAnimationActivator AnticipatorActivators
		{
			get { return _anticipatorActivators; }
		}
	}
}
