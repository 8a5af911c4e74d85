/*
 * Creates a new name-convention object on each call from fixed name templates: a two-prefix
 * convention for regular icons, and a seven-template convention, some with format placeholders,
 * for expanding wilds.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class IconModelFactoryUtils
    {
        public static IIconNameConvention CreateDefaultIconNameConvention()
        {
            return new DefaultIconNameConvention("icon_", "anim_");
        }

        public static IExpandingWildNameConvention CreateExpandingWildsIconNameConvention()
        {
            return new ExpandingWildsIconNameConvention("icon_{0}", "anim_{0}", "loop_{0}", "expand_{0}_{1}", "expand_{0}", "loop", "expand");
        }
    }
}
