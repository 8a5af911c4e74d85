/*
 * Plays a symbol video over a span of reel cells inside a scene placeholder. GetPrepareAction
 * returns a sequence with two steps. The first loads the video decoder on a worker task. The
 * second is a wait that Prepare releases once loading ends, so the sequence ends only after the
 * decoder is set. Start attaches the object, or finishes the running video if it is already
 * attached, then positions it and plays; Stop halts playback and detaches it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game329.Models;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionBigVideoSceneObject : VideoSceneObjectWithDynamicDecoder
    {
        private const string PlaceholderName = "placeholder";
        private const string HighVideoNameTemplate = "big_video_{0}_{1}_1.bik";
        private const string LowVideoNameTemplate = "big_video_{0}_1.bik";

        private readonly Evtero.Scene.SceneObject _videoPlaceholder;
        private readonly Vector2D _symbolSize;
        private readonly Vector2D _slotSize;
        private WaitAction _waitAction;

        public SilverLionBigVideoSceneObject(ComplexGameComponent rootScene, IResourceManager resourceManager, Vector2D symbolSize, Vector2D slotSize)
            : base(rootScene.Game, resourceManager)
        {
            _symbolSize = symbolSize;
            _slotSize = slotSize;
            _videoPlaceholder = rootScene.FindById<Evtero.Scene.SceneObject>(PlaceholderName);
        }

        private async Task Prepare(IReelActivatorParameters parameters)
        {
            await Task.Run(() => SetDecoder(parameters));
            // The wait released is whichever one is current when loading finishes, because each
            // GetPrepareAction call replaces it.
            if (_waitAction != null) _waitAction.Skip = true;
        }

        public Evtero.Actions.AbstractIntervalAction GetPrepareAction(IReelActivatorParameters parameters)
        {
            _waitAction = new WaitAction { Skip = false };
            return new Evtero.Actions.SequenceAction(
                new Evtero.Actions.FuncAction(async () => await Prepare(parameters), true),
                _waitAction);
        }

        public void Start(IReelActivatorParameters parameters)
        {
            if (Parent == null)
                _videoPlaceholder.AddChild(this);
            else
                VideoPlayer.Finish();

            // The video is centred horizontally over IconPosition symbol widths and shifted right
            // by ReelNumber symbols; the height terms cancel, so Y is 0. Example: IconPosition 3,
            // symbol width 100, video width 200 and ReelNumber 1 give (300 - 200) * 0.5 + 100 =
            // 150.
            Model.Position = GetCenterizedPosition(
                new Vector2D(parameters.IconPosition * _symbolSize.X, _slotSize.Y),
                new Vector2D(VideoSize.X, _slotSize.Y)) +
                             new Vector2D(parameters.ReelNumber * _symbolSize.X, 0);

            VideoPlayer.Start();
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            VideoPlayer.Stop();
            _videoPlaceholder.RemoveChild(this);
            if(parameters.AnimationNumber >= 0)
                SetDecoder(parameters);
        }

        private static Vector2D GetCenterizedPosition(Vector2D slotRegionSize, Vector2D videoSize)
        {
            return (slotRegionSize - videoSize) * 0.5f;
        }

        private void SetDecoder(IReelActivatorParameters parameters)
        {
            // High icons use both IconIndex and IconPosition, while low icons drop IconPosition.
            // Example: icon 5 at position 3 gives big_video_5_3_1.bik, and icon 8 gives
            // big_video_8_1.bik.
            string videoName = string.Format(SilverLionUtils.HighIcons.Contains(parameters.IconIndex)
                ? HighVideoNameTemplate
                : LowVideoNameTemplate, parameters.IconIndex, parameters.IconPosition);
            base.SetDecoder(videoName);
        }
    }
}
