/*
 * Holds the pair of asset URLs for one album icon: its locked variant and its enabled variant.
 */
namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model
{
    public class SlotoCardsDynamicIconInfo
    {
        public string LockedIconUrl;
        public string EnabledIconUrl;
    }
} 
