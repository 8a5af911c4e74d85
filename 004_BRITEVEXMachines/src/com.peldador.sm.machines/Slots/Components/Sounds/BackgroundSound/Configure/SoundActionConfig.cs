/*
 * Builds the default table that maps each background-sound trigger key to the action
 * BackgroundSoundOrchestrator performs on the current player. Each entry pairs a SoundActionType
 * with a SoundActionData. The orchestrator reads only the part that matches the type: Play reads
 * PlaySoundData, Pause and Stop read the outer Duration, and ChangeVolume reads ChangeVolumeData.
 * BackgroundSoundLogic chooses the keys at runtime from SoundActionKey, so the orchestrator
 * silently ignores any trigger whose key is missing from the table.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Configure
{
    /// <summary>
    /// One configured reaction: what to do (SoundActionType) and with which timings
    /// (SoundActionData).
    /// </summary>
    public class SoundActionConfig
    {
        /// <summary>
        /// Public and writable, so a caller can retune an entry after the table is built.
        /// </summary>
        public SoundActionType SoundActionType;
        /// <summary>
        /// Carries every timing block whatever the type is; parts the type does not use are
        /// ignored.
        /// </summary>
        public SoundActionData SoundActionData;
        
        public SoundActionConfig(SoundActionType soundActionType, SoundActionData soundActionData)
        {
            SoundActionType = soundActionType;
            SoundActionData = soundActionData;
        }

        /// <summary>
        /// Returns a new dictionary on each call, so a caller can change its copy without affecting
        /// others. It holds one entry for each of the 19 constants in SoundActionKey. The
        /// collection initializer uses Add, so repeating a key would throw ArgumentException when
        /// the table is built.
        /// </summary>
        public static Dictionary<string, SoundActionConfig> CreateDefaultConfig()
        {
            // Spin keys use Play: with PlaySoundData(true, 500, false) the track loops and fades
            // in to full volume over 500 ms, resuming if it was paused. SpecialWin keys,
            // WinActionOnRegularSpin, StopActionOnRegularSpin, StopActionOnEvent and
            // EndActionOnFreeSpin use Pause, which fades to silence over the outer Duration (3000
            // ms, or 1000 ms for StopActionOnEvent) and then pauses. The other Win keys use
            // ChangeVolume with ChangeVolumeData(0, 0.5f); duration 0 sets the volume to 0.5 at
            // once. The other Stop keys use Empty, which the orchestrator's switch has no case
            // for, so they change nothing. No entry uses Stop.
            var config = new Dictionary<string, SoundActionConfig>
            {
                {
                    SoundActionKey.SpinActionOnFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.Play,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpinActionOnAutospinFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.Play,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpinActionOnAutospinRegularSpin,
                    new SoundActionConfig(
                        SoundActionType.Play,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpinActionOnRegularSpin,
                    new SoundActionConfig(
                        SoundActionType.Play,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpecialWinActionOnFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true, 500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpecialWinActionOnAutospinFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true, 500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpecialWinActionOnAutospinRegularSpin,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true, 500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpecialWinActionOnRegularSpin,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true, 500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.SpecialWinActionOnReSpin,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true, 500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.WinActionOnFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.ChangeVolume,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.WinActionOnAutospinFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.ChangeVolume,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.WinActionOnAutospinRegularSpin,
                    new SoundActionConfig(
                        SoundActionType.ChangeVolume,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.WinActionOnRegularSpin,
                     new SoundActionConfig(
                        SoundActionType.Pause,
                         new SoundActionData(
                             3000,
                             new PlaySoundData(true,500,false),
                             new ChangeVolumeData(0,0.5f)
                         )
                     )
                },
                {
                    SoundActionKey.StopActionOnRegularSpin,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.StopActionOnAutospinRegularSpin,
                     new SoundActionConfig(
                        SoundActionType.Empty,
                         new SoundActionData(
                             3000,
                             new PlaySoundData(true,500,false),
                             new ChangeVolumeData(0,0.5f)
                         )
                     )
                },
                {
                    SoundActionKey.StopActionOnAutospinFreeSpin,
                     new SoundActionConfig(
                        SoundActionType.Empty,
                         new SoundActionData(
                             3000,
                             new PlaySoundData(true,500,false),
                             new ChangeVolumeData(0,0.5f)
                         )
                     )
                },
                {
                    SoundActionKey.StopActionOnFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.Empty,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                        )
                    )
                },
                {
                    SoundActionKey.StopActionOnEvent,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            1000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f))
                    )
                },
                {
                    SoundActionKey.EndActionOnFreeSpin,
                    new SoundActionConfig(
                        SoundActionType.Pause,
                        new SoundActionData(
                            3000,
                            new PlaySoundData(true,500,false),
                            new ChangeVolumeData(0,0.5f)
                    )
                )}
            };

            // The orchestrator keeps the instance it receives and looks keys up in it on every
            // spin and stop trigger.
            return config;
        }
    }
}
