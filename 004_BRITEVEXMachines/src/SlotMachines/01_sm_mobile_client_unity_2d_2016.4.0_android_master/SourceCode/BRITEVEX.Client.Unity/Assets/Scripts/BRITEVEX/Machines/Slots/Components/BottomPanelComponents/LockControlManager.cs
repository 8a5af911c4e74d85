/*
 * Reference-counted lock for one managed object. Each Lock call runs the lock action and counts
 * its key, and the restore action runs only once every counted key is back at zero. Unlocks that
 * arrive while other keys still hold the lock are remembered and replayed as extra restore calls
 * when the last key is released. The special IgnoreCase key locks and tries to restore without
 * ever being counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Utils;
using XLog;
using LogFactory = XLog.LogManager;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class LockControlManager : ILockable
    {
        private static readonly Logger Log = LogFactory.Default.GetLogger("LockControlManager");

        private readonly string _managedObject;
        private readonly Dictionary<string, int> _lockedCounter;
        /// <summary>
        /// Number of restores deferred because some key was still locked.
        /// </summary>
        private int _restoreInternalCounter;

        public static string IgnoreCase = "LockControlManager.IgnoreCase";

        private readonly Action _lockAction;
        private readonly Action _restoreAction;

        public bool IsUnlocked
        {
            get { return IsAllFeaturesUnlocked(); }
        }

        public LockControlManager(string managedObject, Action lockAction, Action restoreAction)
        {
            _managedObject = managedObject;
            _lockAction = lockAction;
            _restoreAction = restoreAction;
            _lockedCounter = new Dictionary<string, int>();
        }

        /// <summary>
        /// Repeated locks by the same key stack up. The lock action runs every time, even for
        /// IgnoreCase, which is never stored.
        /// </summary>
        public void Lock(string featureName)
        {
            if (_lockedCounter.ContainsKey(featureName))
            {
                _lockedCounter[featureName]++;
            }
            else if (featureName != IgnoreCase)
            {
                _lockedCounter[featureName] = 1;
            }

            _lockAction.Invoke();
        }

        /// <summary>
        /// Example: Lock("a"), Lock("b"), UnLock("a") leaves b at 1 and defers one restore.
        /// UnLock("b") then finds every key at zero and runs the restore action twice: once now and
        /// once for the deferred call. Unlocking a key already at zero only logs a redundant
        /// unlock.
        /// </summary>
        public void UnLock(string featureName)
        {
            if (featureName == IgnoreCase)
            {
                RestoreBlocks();
                return; 
            }

            if (_lockedCounter.ContainsKey(featureName))
            {
                if (_lockedCounter[featureName] > 0)
                {
                    _lockedCounter[featureName]--;
                    RestoreBlocks();
                }
                else
                {
                    Log.Debug(LogCategory.Machine, "LockControlManager: " + _managedObject + " was unlocked by key " + featureName + ". Attempt redundant unlock");
                }
            }
            else
            {
                Log.Debug(LogCategory.Machine,"LockControlManager: " + _managedObject + " is not locked by key " + featureName);
            }
        }

        private void RestoreBlocks()
        {
            if (IsAllFeaturesUnlocked())
            {
                _restoreAction.Invoke();
                while (_restoreInternalCounter > 0)
                {
                    _restoreInternalCounter--;
                    _restoreAction.Invoke();
                }
            }
            else
            {
                _restoreInternalCounter++;
            }
        }

        private bool IsAllFeaturesUnlocked()
        {
            // Keys stay in the dictionary after reaching zero, and an empty dictionary counts as
            // unlocked.
            return _lockedCounter.All(x => x.Value == 0);
        }
    }
}
