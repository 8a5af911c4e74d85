/*
 * One-way switch for jackpots: it starts enabled, Disable turns it off once and raises Disabled,
 * and a segmentation profile can be checked for any jackpot kind.
 */
using System;
using System.Linq;
using BRITEVEX.Jackpot.API.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Jackpot.Extensions
{
    public class JackpotsFeature
    {
        private bool _disabled;

        public event Action Disabled;

        public bool IsEnabled
        {
            get { return !_disabled; }
        }

        // segment names chosen: no file of the sources gives them
        public bool IsAnyJackpotEnabled(SegmentationProfile features)
        {
            // True when the profile contains the name of any JackpotKind member.
            return features != null && Enum.GetNames(typeof(JackpotKind)).Any(features.Contains);
        }

        public void Disable()
        {
            // Repeated calls return early, so Disabled fires at most once.
            if (_disabled)
            {
                return;
            }

            _disabled = true;
            Disabled?.Invoke();
        }
    }
}
