/*
 * Formats icon scene-object names with string.Format, putting the icon index in {0} and, for
 * expand objects only, the row index in {1}. The loop and expand action names are returned exactly
 * as given at construction.
 */
namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsIconNameConvention : IExpandingWildNameConvention
    {
        private readonly string _staticPattern;
        private readonly string _animatedPattern;
        private readonly string _loopObjPattern;
        private readonly string _expandObjPattern;
        private readonly string _expandSoundPattern;
        private readonly string _loopActionName;
        private readonly string _expandActionName;


        public ExpandingWildsIconNameConvention(string staticPattern, string animatedPattern, string loopObjPattern, string expandObjPattern,
            string expandSoundPattern, string loopActionName, string expandActionName)
        {
            _staticPattern = staticPattern;
            _animatedPattern = animatedPattern;
            _loopObjPattern = loopObjPattern;
            _expandObjPattern = expandObjPattern;
            _expandSoundPattern = expandSoundPattern;
            _loopActionName = loopActionName;
            _expandActionName = expandActionName;
        }


        public string GetLoopActionName()
        {
            return _loopActionName;
        }


        public string GetExpandActionName()
        {
            return _expandActionName;
        }


        /// <summary>
        /// Takes no row, so every row of one wild shares a single expand sound name.
        /// </summary>
        public string GetExpandSoundName(int iconIndex)
        {
            return string.Format(_expandSoundPattern, iconIndex);
        }


        public string GetLoopName(int iconIndex)
        {
            return string.Format(_loopObjPattern, iconIndex);
        }


        /// <summary>
        /// With "expand_{0}_{1}", icon 7 and row 0 give "expand_7_0".
        /// </summary>
        public string GetExpandName(int iconIndex, int rowIndex)
        {
            return string.Format(_expandObjPattern, iconIndex, rowIndex);
        }


        public string GetName(int iconIndex, bool isAnimated)
        {
            var pattern = isAnimated ? _animatedPattern : _staticPattern;
            return string.Format(pattern, iconIndex);
        }


        /// <summary>
        /// Uses the static pattern, so with "icon_{0}" icon 3 gives "icon_3", the same as
        /// GetName(3, false).
        /// </summary>
        public string GetSoundName(int iconIndex)
        {
            return string.Format(_staticPattern, iconIndex);
        }
    }
}
