/*
 * Prefixes the base icon and sound resource paths with fixed folder names, so this game's assets
 * are looked up under "icons/" and "sounds/" folders.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using Newtonsoft.Json;

namespace BRITEVEX.Machines.Slots.Games.Game30
{
    internal class ArabianTalesIconModelComponent : SeparateAnticipationIconModelComponent
    {
        public override string IconsPath
        {
            get { return "icons/" + base.IconsPath; }
        }

        public override string SoundsPath
        {
            get { return "sounds/" + base.SoundsPath; }
        }
    }
}
