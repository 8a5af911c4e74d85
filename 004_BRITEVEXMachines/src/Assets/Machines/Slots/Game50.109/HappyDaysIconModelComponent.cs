/*
 * Prefixes the base icon and sound paths with "icons/" and "sounds/", and builds an
 * AnticipationIconModel from the loaded icon and sound objects.
 */
using Evtero.Content;
using Evtero.Scene;

using ReelsEngine;
using ReelsEngine.Json;

using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game50
{
    class HappyDaysIconModelComponent : IconModelComponent
    {
        public override string IconsPath
        {
            get { return "icons/" + base.IconsPath; }
        }

        public override string SoundsPath
        {
            get { return "sounds/" + base.SoundsPath; }
        }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new AnticipationIconModel(0, icons, sounds, CreateIconNameConvention(), "");
        }
    }
}
