/*
 * Supplies the icon model for Game 336 by overriding CreateIconModel. It builds the wizard scene
 * resource, fetches it by the same path, and passes it to WizardOfLuckIconModel together with the
 * configured wild icons.
 */
using Evtero;
using Evtero.Collections;
using Evtero.Content;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds.Animation;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds.LayeringPolicy;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds.MultiSymbol;
using BRITEVEX.Machines.Slots.Components.GameRandomization;
using BRITEVEX.Machines.Slots.Resources;
using BRITEVEX.Machines.Slots.RuntimeData;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    class WizardOfLuckIconModelComponent : ExpandingWildsIconModelComponent
    {
        private const string WizardPath = "icons/wizard/wizard.object";
        
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            // Build runs first on the same path that Get reads on the next line.
            ResourceManager.Build<SceneObject>(WizardPath);
            var wizard = ResourceManager.Get<SceneObject>(WizardPath);
            
            // The animation name is empty, and the reel config's LineCount is passed in as the
            // model's rowCount.
            return new WizardOfLuckIconModel(icons, sounds, wizard, CreateNameConvention(), string.Empty, Params.WildIcons.ToArray(), GameEnvironment.ReelConfig.LineCount);
        }
    }
}
