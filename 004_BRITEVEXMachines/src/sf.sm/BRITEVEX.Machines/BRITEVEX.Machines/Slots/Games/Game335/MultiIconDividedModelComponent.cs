/*
 * Supplies a MultiIconDividedModel as the icon model, passing it the ids, name patterns and reel
 * count set on its properties, which must be set before CreateIconModel runs.
 */
using BRITEVEX.Machines.Slots.Components;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.Components;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game335
{
    class MultiIconDividedModelComponent : DividedIconModelComponent
    {
        public int[] IconIndex { get; set; }
        public string IconStaticPattern { get; set; }
        public string IconAnimPattern { get; set; }
        public int ReelsCount { get; set; }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new MultiIconDividedModel(icons, sounds, CreateIconNameConvention(), "",
                IconIndex, IconStaticPattern, IconAnimPattern, ReelsCount);
        }
    }
}
