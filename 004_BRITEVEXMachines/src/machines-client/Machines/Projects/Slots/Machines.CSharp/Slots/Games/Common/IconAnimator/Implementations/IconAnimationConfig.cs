/*
 * Holds the start and stop state names that IconAnimator posts, and provides a shared default
 * pair.
 */
using BRITEVEX.Machines.Slots.Games.Common.IconAnimator.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.IconAnimator
{
    public class IconAnimationConfig : IIconAnimationConfig
    {
        public IconAnimationConfig(string startAnimationState, string stopAnimationState)
        {
            StartAnimationState = startAnimationState;
            StopAnimationState = stopAnimationState;
        }

        public string StartAnimationState { get; private set; }

        public string StopAnimationState { get; private set; }

        /// <summary>
        /// This is a shared static instance. It is not readonly, so any assignment replaces the
        /// default for every later reader.
        /// </summary>
        public static IconAnimationConfig DefaultIconAnimationConfig = new IconAnimationConfig("twink", "default");
    }
}
