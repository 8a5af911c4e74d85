/*
 * Decides, for each game field, whether a spin counts as active, based on the icons the spin shows
 * inside that field. IconsRangeDetector reads the field's sub-grid through the shared switcher.
 * ComplexActivityDetector routes each query to the child detector at the field's index, and
 * UnitedIconsRangeDetector builds one icon-range child per field. InitSwitcher must reach every
 * detector before any query, because the icon-range check dereferences the switcher.
 */
using System;
using System.Linq;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    [Obsolete]
    public class JunkActivityDetectorBase
    {
        /// <summary>
        /// Set only by InitSwitcher and null until then.
        /// </summary>
        protected IMultiEngineSwitcher Switcher;

        public virtual void InitSwitcher(IMultiEngineSwitcher switcher)
        {
            Switcher = switcher;
        }
    }
    
    [Obsolete]
    public class IconsRangeDetector : JunkActivityDetectorBase, IActivityDetector
    {
        private readonly int[] _allowedIcons;

        public IconsRangeDetector(int[] allowedIcons)
        {
            _allowedIcons = allowedIcons;
        }

        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            // True only when every icon in every reel of the field's sub-grid is in the allowed
            // list; e.g. allowed {1,2} and sub-grid [[1,2],[2,3]] gives false because of the 3. An
            // empty sub-grid gives true.
            return Switcher.ExtractSubViewReels(gameFieldIndex, spinResponseEx.ViewReels).All(r => r.All(i => Array.IndexOf(_allowedIcons, i) >= 0));
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            // Uses the same check as WasActive, so both answers always match for the same
            // response.
            return WasActive(gameFieldIndex, spinResponseEx);
        }
    }
    
    [Obsolete]
    public class ComplexActivityDetector : JunkActivityDetectorBase, IActivityDetector
    {
        protected IActivityDetector[] Detectors;

        public ComplexActivityDetector(IActivityDetector[] detectors)
        {
            Detectors = detectors;
        }

        protected ComplexActivityDetector()
        {
        }

        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            // The field index selects the child, so Detectors needs one entry per game field.
            return Detectors[gameFieldIndex].WasActive(gameFieldIndex, spinResponseEx);
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            return Detectors[gameFieldIndex].WillBeActive(gameFieldIndex, spinResponseEx);
        }

        public override void InitSwitcher(IMultiEngineSwitcher switcher)
        {
            base.InitSwitcher(switcher);
            // Passes the switcher down only to children derived from JunkActivityDetectorBase;
            // other detector types are skipped.
            foreach (var detector in Detectors)
            {
                var jUnk = detector as JunkActivityDetectorBase;
                if (jUnk != null)
                {
                    jUnk.InitSwitcher(switcher);
                }
            }
        }
    }
    
    [Obsolete]
    class UnitedIconsRangeDetector : ComplexActivityDetector
    {
        public UnitedIconsRangeDetector(int[][] allowedIcons)
        {
            Detectors = new IActivityDetector[allowedIcons.Length];
            // Child i serves game field i, matching the lookup in WasActive.
            for (int i = 0; i < allowedIcons.Length; i++)
            {
                Detectors[i] = new IconsRangeDetector(allowedIcons[i]);
            }
        }
    }
}
