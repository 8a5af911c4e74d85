/*
 * Decides which SoundActionKey applies to a spin start or a reel stop, from the spin response, the
 * feature-availability provider, the latest feature event and the autospin status.
 * BackgroundSoundOrchestrator feeds these three collaborators in through the setters and then asks
 * for keys. All three must be set before the getters run, because every path past the event check
 * reads them. Each getter returns exactly one key or throws when the response reports neither a
 * free nor a regular spin.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Interface;
using BRITEVEX.Machines.Slots.Components.Infra.Interfaces;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core
{
    public class BackgroundSoundLogic
    {
        IFeatureAvailabilityByIdProvider _featureAvailabilityByIdProvider;
        private FeaturesEventDto _featuresEventDto;
        private IAutoSpinGetStatus _autoSpin;

        public void UpdateFeatureDto(FeaturesEventDto featuresEventDto)
        {
            _featuresEventDto = featuresEventDto;
        }

        public void SetAutoSpinInformation(IAutoSpinGetStatus autoSpin)
        {
            _autoSpin = autoSpin;
        }

        public void SetManageableFeatureProvider(IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider)
        {
            _featureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
        }

        /// <summary>
        /// Checks in fixed precedence: forced event stop, last free-spin round, upcoming respin,
        /// special win, win lines, then plain stop. For example, with a finished free spin,
        /// autospin on, no special win and "Win Lines" available, it returns
        /// WinActionOnAutospinFreeSpin.
        /// </summary>
        public string GetStopActionKey(SpinResponseEx response, bool isStopByEvent)
        {
            if (isStopByEvent)
            {
                return SoundActionKey.StopActionOnEvent;
            }

            // This is evaluated before the last-round and respin checks, so the provider is
            // queried even when one of those later returns first.
            bool hasSpecialWin =
                _featureAvailabilityByIdProvider.HasNextFeature(FeatureKey.BonusManagerId) ||
                _featureAvailabilityByIdProvider.HasNextFeature(FeatureKey.MinigameManagerId) ||
                response.Spin.NextSpinWillBeFirstFreeSpin ||
                response.Spin.RetriggerFreeSpinsWon != 0;

            if (response.Spin.WasFreeSpinsLastRound)
            {
                return SoundActionKey.EndActionOnFreeSpin;
            }

            if (response.Respin.NextSpinWillBeRespin)
            {
                return SoundActionKey.SpecialWinActionOnReSpin;
            }

            if (hasSpecialWin)
            {
                return GetStopActionKeyBySpinMode(
                    SoundActionKey.SpecialWinActionOnAutospinFreeSpin,
                    SoundActionKey.SpecialWinActionOnAutospinRegularSpin,
                    SoundActionKey.SpecialWinActionOnFreeSpin,
                    SoundActionKey.SpecialWinActionOnRegularSpin,
                    response.Spin);
            }
     
            // Reached only with no special win, so a win that also triggers a feature gets the
            // SpecialWin key.
            if (_featuresEventDto.IsFeatureAvailable("Win Lines"))
            {
                return GetStopActionKeyBySpinMode(
                    SoundActionKey.WinActionOnAutospinFreeSpin,
                    SoundActionKey.WinActionOnAutospinRegularSpin,
                    SoundActionKey.WinActionOnFreeSpin,
                    SoundActionKey.WinActionOnRegularSpin,
                    response.Spin);
            }
            
            return GetStopActionKeyBySpinMode(
                SoundActionKey.StopActionOnAutospinFreeSpin,
                SoundActionKey.StopActionOnAutospinRegularSpin,
                SoundActionKey.StopActionOnFreeSpin,
                SoundActionKey.StopActionOnRegularSpin,
                response.Spin);
        }

        /// <summary>
        /// Uses the upcoming spin's type. Free is tested first, so a response that flags both free
        /// and regular gets the free-spin key.
        /// </summary>
        public string GetSpinActionKey(SpinResponseEx response)
        {
            if (response.Spin.NextSpinWillBeFreeSpin)
            {
                return _autoSpin.IsAutospins 
                    ? SoundActionKey.SpinActionOnAutospinFreeSpin 
                    : SoundActionKey.SpinActionOnFreeSpin;
            }
            
            if (response.Spin.NextSpinWillBeRegular)
            {
                return _autoSpin.IsAutospins
                    ? SoundActionKey.SpinActionOnAutospinRegularSpin 
                    : SoundActionKey.SpinActionOnRegularSpin;
            }

            // Thrown when the response marks the next spin as neither free nor regular.
            throw new System.Exception("unhandled case");
        }

        /// <summary>
        /// Picks one of four keys by the mode of the spin that just ended (free before regular) and
        /// by whether autospin is currently on.
        /// </summary>
        private string GetStopActionKeyBySpinMode(
            string actionOnAutospinFreeSpin,
            string actionOnAutospinRegularSpin,
            string actionOnFreeSpin,
            string actionOnRegularSpin,
            ISpinModel spinMode
        )
        {
            if (spinMode.WasFreeSpin)
            {
                return _autoSpin.IsAutospins
                    ? actionOnAutospinFreeSpin
                    : actionOnFreeSpin;
            }

            if (spinMode.WasRegularSpin)
            {
                return _autoSpin.IsAutospins
                    ? actionOnAutospinRegularSpin
                    : actionOnRegularSpin;
            }
            
            // Thrown when the finished spin was neither free nor regular, for example a mode that
            // sets both flags false.
            throw new System.Exception("unhandled case");
        }
    }
}
