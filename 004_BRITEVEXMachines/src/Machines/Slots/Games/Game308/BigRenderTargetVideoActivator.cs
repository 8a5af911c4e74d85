/*
 * Drives a large render-target video by posting state names to three scene objects found by id in
 * the root scene: a video container and two render objects. Start moves the container to a state
 * keyed by icon, reel and position, and moves both render objects to a state keyed by icon alone.
 * Stop returns all three to "default". AnimationDuration reads the length of the container state
 * that Start would enter, so callers can size an action around the video.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game308;

namespace BRITEVEX.Machines.Slots.Games.Game308
{
  internal class BigRenderTargetVideoActivator : IReelAnimationActivator
  {
    private const string BigVideoContainerName = "big_video";
    private const string RenderObjectName = "render_bv";
    private const string RenderBgObjectName = "render_bv_bg";

    private readonly SceneObject _videoContainer;
    private readonly SceneObject _renderObject;
    private readonly SceneObject _renderBgObject;

    public ReelEngine Engine { get; set; }

    public BigRenderTargetVideoActivator(SceneObject rootScene)
    {
      _videoContainer = rootScene.FindById<SceneObject>(BigVideoContainerName);
      _renderObject = rootScene.FindById<SceneObject>(RenderObjectName);
      _renderBgObject = rootScene.FindById<SceneObject>(RenderBgObjectName);
    }

    public void Start(IReelActivatorParameters parameters)
    {
      string stateName = GetRenderObjectStateName(parameters);
      _videoContainer.StateMachine.PostEvent(new ParamEvent<FastString>(GetStateName(parameters)));
      _renderObject.StateMachine.PostEvent(new ParamEvent<FastString>(stateName));
      _renderBgObject.StateMachine.PostEvent(new ParamEvent<FastString>(stateName));
    }

    public void Stop(IReelActivatorParameters parameters)
    {
      _videoContainer.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
      _renderObject.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
      _renderBgObject.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
    }

    public float AnimationDuration(IReelActivatorParameters parameters)
    {
      var state = _videoContainer.StateMachine.FindStateById<State>(GetStateName(parameters));
      // A missing state, or one without an enter action, reports a duration of zero.
      if (state == null || state.EnterAction == null)
        return 0.0f;
      return state.EnterAction.Duration;
    }

    private string GetStateName(IReelActivatorParameters parameters)
    {
      // For IconIndex 5, ReelNumber 1 and IconPosition 2 this yields "icon_5_1_2", while the
      // render objects receive "icon_5".
      return string.Format("icon_{0}_{1}_{2}", parameters.IconIndex, parameters.ReelNumber, parameters.IconPosition);
    }

    private string GetRenderObjectStateName(IReelActivatorParameters parameters)
    {
      return string.Format("icon_{0}", parameters.IconIndex);
    }
  }
}
