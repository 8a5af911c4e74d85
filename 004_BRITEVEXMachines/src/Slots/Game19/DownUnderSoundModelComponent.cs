/*
 * Creates the free-spin sound model from the sound scene entry named "reels_free_spin", while
 * every other behaviour comes from the base sound model component.
 */
using System.Linq.Expressions;
using ReelsEngine;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Exceptions;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game19
{    
    class DownUnderSoundModelComponent : ReelSoundModelComponent
    {
        protected override ReelsEngine.IReelSoundModel CreateFreeSpinSoundModel (SceneObject soundScene)
        {
            return CreateSoundModel (soundScene, "reels_free_spin");
        }
       
    }
}
