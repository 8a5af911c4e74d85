/*
 * Decides which reels mode, regular or free spin, and which mode id to use for a spin response.
 * Two SpinModeIdModifier delegates, one for free spins and one for regular spins, compute the id
 * from the response and from the ConfigDataSource stored by Initialize. The static properties
 * provide ready-made modifiers. GetReelAndSpinModeId chooses which response to read based on the
 * rules mode: Init and Spin read the current response, and Response reads the previous one.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config
{
    public class FakeReelModeTypeSelector
    {
        private readonly SpinModeIdModifier _freeSpinModeModifier;

        private readonly SpinModeIdModifier _regularSpinModeModifier;
        private ConfigDataSource _configDataSource;

        public FakeReelModeTypeSelector(SpinModeIdModifier freeSpinModeModifier, SpinModeIdModifier regularSpinModeModifier)
        {
            _freeSpinModeModifier = freeSpinModeModifier;
            _regularSpinModeModifier = regularSpinModeModifier;
        }

        /// <summary>
        /// Reads the current bet range id, so the data source given through Initialize must have
        /// BetRange set.
        /// </summary>
        public static SpinModeIdModifier ByBetRangeId
        {
            get { return ((response, source) => source.BetRange.CurrentBetRangeId); }
        }

        public static SpinModeIdModifier ByFreeSpinModeId
        {
            get { return ((response, source) => response.FreeSpinModeId); }
        }

        public static SpinModeIdModifier EmptyModifier
        {
            // Returns -1 for every response and data source.
            get { return ((response, source) => -1); }
        }

        public delegate int SpinModeIdModifier(SpinResponseEx response, ConfigDataSource configDataSource);

        /// <summary>
        /// Must run before any call that reaches a modifier reading the data source, such as
        /// ByBetRangeId.
        /// </summary>
        public void Initialize(ConfigDataSource configDataSource)
        {
            _configDataSource = configDataSource;
        }

        /// <summary>
        /// Any mode other than Init, Spin or Response gets the default regular type, and no
        /// modifier is called.
        /// </summary>
        public ReelsAndSpinModeType GetReelAndSpinModeId(SpinResponseEx current, SpinResponseEx previous, RulesModeType modeType)
        {
            if (modeType == RulesModeType.Init)
            {
                return GetModeIdForInit(current);
            }
            if (modeType == RulesModeType.Spin)
            {
                return GetModeIdBySpin(current, previous);
            }
            return modeType == RulesModeType.Response ? GetModeIdByResponse(current, previous) : ReelsAndSpinModeType.DefaultRegularType;
        }

        /// <summary>
        /// NextSpinWillBeRegular is checked first, so the regular mode wins if both flags are set.
        /// If neither flag is set, the default regular type is returned.
        /// </summary>
        private ReelsAndSpinModeType GetModeIdForInit(SpinResponseEx current)
        {
            var localResult = ReelsAndSpinModeType.DefaultRegularType;
            if (current.Spin.NextSpinWillBeRegular)
            {
                localResult = GetRegularReelAndSpinModeType(current);
            }
            else if (current.Spin.NextSpinWillBeFreeSpin)
            {
                localResult = GetFreeReelAndSpinModeType(current);
            }
            return localResult;
        }

        private ReelsAndSpinModeType GetModeIdBySpin(SpinResponseEx current, SpinResponseEx previous)
        {
            var localResult = ReelsAndSpinModeType.DefaultRegularType;
            if (current.Spin.NextSpinWillBeRegular)
            {
                localResult = GetRegularReelAndSpinModeType(current);
            }
            else if (current.Spin.NextSpinWillBeFreeSpin)
            {
                localResult = GetFreeReelAndSpinModeType(current);
            }
            return localResult;
        }

        /// <summary>
        /// Reads the previous response's flags and passes that response to the modifiers, so
        /// previous must be non-null here; current is not read.
        /// </summary>
        private ReelsAndSpinModeType GetModeIdByResponse(SpinResponseEx current, SpinResponseEx previous)
        {
            var localResult = ReelsAndSpinModeType.DefaultRegularType;
            if (previous.Spin.NextSpinWillBeRegular)
            {
                localResult = GetRegularReelAndSpinModeType(previous);
            }
            else if (previous.Spin.NextSpinWillBeFreeSpin)
            {
                localResult = GetFreeReelAndSpinModeType(previous);
            }
            return localResult;
        }

        private ReelsAndSpinModeType GetRegularReelAndSpinModeType(SpinResponseEx response)
        {
            var regularModeId = _regularSpinModeModifier(response, _configDataSource);
            var localResult = new ReelsAndSpinModeType(ReelsModeType.Regular, regularModeId);
            return localResult;
        }

        private ReelsAndSpinModeType GetFreeReelAndSpinModeType(SpinResponseEx response)
        {
            var freeModeId = _freeSpinModeModifier(response, _configDataSource);
            var localResult = new ReelsAndSpinModeType(ReelsModeType.FreeSpin, freeModeId);
            return localResult;
        }
    }
}
