/*
 * Adds icon sounds to the render-target wild activator. Starting a wild plays its sound unless the
 * call is a cycle start. Only a stop request whose animation number is -1 stops the sound and the
 * base animation.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game309
{
  class LilGenieWildActivator : RenderTargetWildActivator
  {
    private const int StopWildId = -1;
    private const int CycleWildId = int.MaxValue;

    private readonly IIconModel _iconModel;

    public LilGenieWildActivator(SceneObject renderer, SceneObject[] reels, IIconModel iconModel)
      :base(renderer, reels)
    {
      _iconModel = iconModel;
    }

    public override void Start(IReelActivatorParameters parameters)
    {
      base.Start(parameters);
      // An animation number of int.MaxValue marks a cycle start, which runs the base start without
      // playing the sound again.
      if (parameters.AnimationNumber != CycleWildId)
      {
        PlayWildSound(parameters.IconIndex);
      }
    }

    public override void Stop(IReelActivatorParameters parameters)
    {
      // Any other animation number leaves both the sound and the base animation running.
      if (parameters.AnimationNumber == StopWildId)
      {
        StopWildSound(parameters.IconIndex);
        base.Stop(parameters);
      }
    }

    private void PlayWildSound(int iconIndex)
    {
      var sound = _iconModel.GetIconSound(iconIndex);
      if (sound != null)
      {
        sound.Play();
      }
    }

    private void StopWildSound(int iconIndex)
    {
      var sound = _iconModel.GetIconSound(iconIndex);
      if (sound != null)
      {
        sound.Stop();
      }
    }
  }
}
