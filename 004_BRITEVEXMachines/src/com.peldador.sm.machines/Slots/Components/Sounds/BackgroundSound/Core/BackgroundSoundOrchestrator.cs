/*
 * Drives the background music from game triggers. Spin and stop triggers go through
 * BackgroundSoundLogic to pick a key, the key is looked up in the config table, and the matching
 * action runs on SoundManager's current player. Lock and unlock calls pause the music and later
 * resume it through SoundManager. The three setters must run before Initialize or DoAction,
 * because CreateIdentifier reads _autoSpin and the logic class needs the provider, the feature
 * event and the autospin status.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra.Interfaces;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using XLog;
using Logger = XLog.Logger;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core
{
    public sealed class BackgroundSoundOrchestrator : IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BackgroundSoundOrchestrator");

        private readonly SoundManager _soundManager;
        readonly Dictionary<string, SoundActionConfig> _config;

        private IAutoSpinGetStatus _autoSpin;
        private BackgroundSoundLogic _backgroundSoundLogic;
        
        /// <summary>
        /// Keys currently held through DoActionLockedByKey; used only to skip repeated locks and to
        /// log the active set.
        /// </summary>
        private HashSet<string> _lockByKeys = new HashSet<string>();

        public BackgroundSoundOrchestrator(SoundManager soundManager, Dictionary<string, SoundActionConfig> config)
        {
            _soundManager = soundManager;
            _config       = config;
            
             _backgroundSoundLogic =  new BackgroundSoundLogic();
            
        }

        public void SetManageableFeatureProvider(IFeatureAvailabilityByIdProvider  featureAvailabilityByIdProvider)
        {
            _backgroundSoundLogic.SetManageableFeatureProvider(featureAvailabilityByIdProvider);
        }
        
        public void SetAutoSpinInformation(IAutoSpinGetStatus autoSpin)
        {
            _autoSpin = autoSpin;
           _backgroundSoundLogic.SetAutoSpinInformation(autoSpin);
        }

        public void UpdateFeatureDto(FeaturesEventDto featuresEventDto)
        {
            _backgroundSoundLogic.UpdateFeatureDto(featuresEventDto);
        }

        /// <summary>
        /// Binds both SoundManager wrappers to the presenter's player for the response's state;
        /// call this before the first spin trigger.
        /// </summary>
        public void Initialize(SpinResponseEx response)
        {
            var identifier = CreateIdentifier(response, _autoSpin);
            _soundManager.Initialize(identifier, response);
        }
        
        public void Dispose()
        {
            _soundManager.Dispose();
        }

        /// <summary>
        /// A second lock with the same key is ignored, so SoundManager records its restore flag
        /// only once per key. The response parameter is not read.
        /// </summary>
        public void DoActionLockedByKey(SpinResponseEx currentResponse,string key)
        {
            if (_lockByKeys.Contains(key))
            {
                return;
            }
            
            _lockByKeys.Add(key);
            _soundManager.Lock(key);
            Log.Info($"Lock key:{key} all keys{string.Join(", ", _lockByKeys)}");
        }
        
        /// <summary>
        /// Does not check _lockByKeys, so SoundManager.Unlock runs even for a key that was never
        /// locked. There, a missing key counts as "no restore".
        /// </summary>
        public void DoActionUnlockedByKey(SpinResponseEx currentResponse,string key)
        {
            _lockByKeys.Remove(key);
            _soundManager.Unlock(key);
            Log.Info($"Unlock key:{key} all keys{string.Join(", ", _lockByKeys)}");
        }
        
        /// <summary>
        /// Unknown trigger names do nothing. mustBeStop matters only for the stop trigger, where it
        /// selects StopActionOnEvent.
        /// </summary>
        public void DoAction(string triggerName, SpinResponseEx response, bool mustBeStop = false)
        {
            if (triggerName == BackgroundSoundConstants.TriggerSpinId)
            {
                SpinAction(response);
                return;
            }

            if (triggerName == BackgroundSoundConstants.TriggerStopId)
            {
                StopAction(response,mustBeStop);
                return;
            }
            // The global-context lock uses a fixed key and bypasses _lockByKeys, so it is not
            // deduplicated or logged.
            if (triggerName == BackgroundSoundConstants.TriggerGlobalContextLockedId)
            {
                _soundManager.Lock("GlobalContextLocked");
                return;
            }

            if (triggerName == BackgroundSoundConstants.TriggerGlobalContextUnlockedId)
            {
                _soundManager.Unlock("GlobalContextLocked");
                return;
            }
        }

        /// <summary>
        /// The spin type comes from the next spin (Regular, otherwise Free), the respin flag from
        /// the spin just played, and the model id from FreeSpinModeId. The presenter maps this to
        /// an audio player.
        /// </summary>
        private Identifier CreateIdentifier(SpinResponseEx response, IAutoSpinGetStatus autoSpin)
        {
            var spinType =  response.Spin.NextSpinWillBeRegular ? (int)SpinType.Regular : (int)SpinType.Free;
            var isRespin = response.Respin.WasRespin;
            return new Identifier((SpinType)spinType, autoSpin.IsAutospins, isRespin, response.FreeSpinModeId);
        }

        /// <summary>
        /// Empty and Play entries match no case, so they leave the music as it is. For example,
        /// Pause with Duration 3000 fades to silence over 3 s and then pauses. ChangeVolume(0.5, 0)
        /// sets half volume at once.
        /// </summary>
        private void StopAction(SpinResponseEx response,  bool mustBeStop = false)
        {
            var actionKey = _backgroundSoundLogic.GetStopActionKey(response, mustBeStop);
            
            if (!_config.ContainsKey(actionKey))
            {
                return;
            }

            var action = _config[actionKey];
            switch (action.SoundActionType)
            {
                case SoundActionType.Pause:
                    _soundManager.Player.Pause(action.SoundActionData.Duration);
                    return;
                case SoundActionType.Stop:
                    _soundManager.Player.Stop(action.SoundActionData.Duration);
                    return;
                case SoundActionType.ChangeVolume:
                    _soundManager.Player.ChangeVolume(
                        action.SoundActionData.ChangeVolumeData.Value,
                        action.SoundActionData.ChangeVolumeData.Duration 
                    );
                    return;
            }
        }

        /// <summary>
        /// The player is switched before Play so the new track receives it. The switch happens only
        /// when the key exists in the config. The old player is stopped with the default duration
        /// of 0, so it cuts off immediately.
        /// </summary>
        private void SpinAction(SpinResponseEx response)
        {
            var actionKey = _backgroundSoundLogic.GetSpinActionKey(response);

             if (!_config.ContainsKey(actionKey))
            {
                return;
            }

            var identifier = CreateIdentifier(response, _autoSpin);
            _soundManager.TrySwichSoundPlayer(identifier,response);
            var action = _config[actionKey];
            if (action.SoundActionType == SoundActionType.Play)
            {
                _soundManager.Player.Play(
                    action.SoundActionData.PlaySoundData.IsSoundLooping,
                    action.SoundActionData.PlaySoundData.Duration,
                    action.SoundActionData.PlaySoundData.ShouldPlayForStart
                );
            }
        }
    }
}
