/*
 * Shows a big video over a super stack inside the scene's "placeholder" object. The decoder is
 * loaded from a name built from the stack's icon and size. Loading happens either in the
 * background through GetPrepareAction or when Stop runs. Start scales the video and centres it on
 * the stack's area before playing it. High icons play at full scale with a size-specific video;
 * other icons use one video per icon, scaled to the stack.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Resources;
using Evtero.Actions;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Common.BigVideo
{
	public class BigVideoSceneObject : VideoSceneObjectWithDynamicDecoder
	{
		private const string PlaceholderName = "placeholder";

		private readonly IEnumerable<int> _highIcons;
		private readonly IReelsConfig _cfg;
		private WaitAction _waitAction;
		protected readonly SceneObject VideoPlaceholder;
		protected readonly Vector2D SymbolSize;

		protected virtual string HighVideoNameTemplate
		{
			get { return "big_video_{0}_{1}_{2}_1.bik"; }
		}

		protected virtual string LowVideoNameTemplate
		{
			get { return "big_video_{0}_1.bik"; }
		}

		public BigVideoSceneObject(ComplexGameComponent rootScene, IResourceManager resourceManager, Vector2D symbolSize,
			IEnumerable<int> highIcons, IReelsConfig cfg)
			: base(rootScene.Game, resourceManager)
		{
			SymbolSize = symbolSize;
			_highIcons = highIcons;
			_cfg = cfg;
			VideoPlaceholder = rootScene.FindById<SceneObject>(PlaceholderName);
		}

		public virtual void Start(BigVideoParameters parameters)
		{
			Model.Scale = Vector2D.One;
			if (Parent == null)
			{
				VideoPlaceholder.AddChild(this);
			}
			else
			{
				// If already attached, the running playback is finished before restarting.
				VideoPlayer.Finish();
			}

			float scale = 1f;
			if (!_highIcons.Contains(parameters.SuperStack.IconId))
			{
				// Example: a stack height of 3 with ReelCount 5 gives a scale of 0.6.
				scale = (float)parameters.SuperStack.Size.Height / _cfg.ReelCount;
				Model.Scale = new Vector2D(scale, scale);
			}
			// Centres the scaled video on the stack. With symbol size (200, 150), position (1, 0),
			// a 3 by 3 stack and a 1000 by 750 video at scale 0.6, the gap is zero and the
			// position is (200, 0). VideoSize comes from the last decoder set.
			Model.Position =
				new Vector2D(SymbolSize.X * parameters.SuperStack.Position.X, SymbolSize.Y * parameters.SuperStack.Position.Y) +
				(new Vector2D(parameters.SuperStack.Size.Width * SymbolSize.X, parameters.SuperStack.Size.Height * SymbolSize.Y) -
				 new Vector2D(VideoSize.X * scale, VideoSize.Y * scale)) * 0.5f;

			VideoPlayer.Start(0);
		}

		public void Stop(BigVideoParameters parameters)
		{
			VideoPlayer.Stop();
			VideoPlaceholder.RemoveChild(this, ComponentRemoveMode.All);

			if (!parameters.IsStop)
			{
				SetDecoder(parameters);
			}
		}

		public AbstractIntervalAction GetPrepareAction(BigVideoParameters parameters)
		{
			_waitAction = new WaitAction {Skip = false};
			// The FuncAction only starts the decoding. The WaitAction holds the sequence until
			// Prepare sets Skip after the decoder is loaded.
			return new SequenceAction(
				new FuncAction(async () => { await Prepare(parameters); }),
				_waitAction);
		}

		private async Task Prepare(BigVideoParameters parameters)
		{
			await Task.Run(() => { SetDecoder(parameters); });
			if (_waitAction != null)
			{
				_waitAction.Skip = true;
			}
		}

		private void SetDecoder(BigVideoParameters parameters)
		{
			// Example: icon 4 in a 3 by 3 stack gives "big_video_4_3_3_1.bik" for a high icon and
			// "big_video_4_1.bik" otherwise; the low template ignores the size arguments.
			string name = string.Format(_highIcons.Contains(parameters.SuperStack.IconId) ? HighVideoNameTemplate : LowVideoNameTemplate,
			parameters.SuperStack.IconId,
			parameters.SuperStack.Size.Width,
			parameters.SuperStack.Size.Height);
			SetDecoder(name);
		}
	}
}
