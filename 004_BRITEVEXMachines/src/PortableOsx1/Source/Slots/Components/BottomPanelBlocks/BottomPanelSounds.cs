/*
 * Plays bottom-panel sounds by name from a sound scene. Each name is looked up once by
 * breadth-first search and the result is cached, including misses, and each found sound is
 * attached to the tickable object. Click handlers map each button action to a specific sound name
 * with a generic fallback. Long clicks reuse the short-click sound. Dispose detaches every cached
 * sound and empties the cache.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class BottomPanelSounds : IDisposable
    {
        private readonly SceneObject _soundsScene;
        private readonly TickableObject _tickableObject;
        /// <summary>
        /// Maps sound names to found sounds. A null value records that the name could not be
        /// resolved, so the scene is not searched again.
        /// </summary>
        private readonly Dictionary<string, BaseSoundSceneObject> _cache = new Dictionary<string, BaseSoundSceneObject>();

        public BottomPanelSounds(SceneObject soundsScene, TickableObject tickableObject)
        {
            _soundsScene = soundsScene;
            _tickableObject = tickableObject;
        }

        protected BaseSoundSceneObject GetSoundByName([NotNull] string name)
        {
            BaseSoundSceneObject bso;
            // Cache hits, including cached nulls, return without searching.
            if (_cache.TryGetValue(name, out bso))
            {
                return bso;
            }

            var sceneObject = _soundsScene.BFSearch<SceneObject>(name);
            // The found node may be the sound itself. Otherwise the first of its components is
            // used.
            if (sceneObject is BaseSoundSceneObject)
            {
                bso = (BaseSoundSceneObject)sceneObject;
            }
            else if (sceneObject == null || sceneObject.Components.All.Count == 0)
            {
                // A missing node, or a node with no components, is cached as null so later calls
                // return quickly.
                _cache.Add(name, null);
                return null;
            }
            else
            {
                // The as cast yields null when the first component is not a sound object.
                bso = sceneObject.Components.All[0] as BaseSoundSceneObject;
            }
            // Each sound is attached once, on its first successful lookup, and detached again in
            // Dispose.
            _tickableObject.AddChild(bso);
            _cache.Add(name, bso);
            return bso;
        }

        protected void Play([NotNull] string name)
        {
            var bso = GetSoundByName(name);
            if (bso == null)
            {
                return;
            }
            // The sound is stopped first, so a sound that is already playing restarts from the
            // beginning.
            bso.Stop();
            bso.Play();
        }

        protected void PlaySpecific([NotNull] string name, [NotNull] string defaultName)
        {
            var bso = GetSoundByName(name);
            // The fallback is tried only when the specific name resolves to null. For example,
            // "increase_bet" missing from the scene falls back to "increase".
            bso = bso ?? GetSoundByName(defaultName);
            if (bso == null)
            {
                return;
            }
            bso.Stop();
            bso.Play();
        }

        public virtual void Dispose()
        {
            // Every cached value, null entries included, is passed to RemoveChild before the cache
            // is cleared.
            foreach (var c in _cache.Values)
            {
                _tickableObject.RemoveChild(c);
            }
            _cache.Clear();
        }

        public virtual void OnBetIncreaseClick()
        {
            PlaySpecific("increase_bet", "increase");
        }

        public virtual void OnBetIncreaseLongClick()
        {
            // Long clicks play the same sound as a short click.
            OnBetIncreaseClick();
        }

        public virtual void OnBetDecreaseClick()
        {
            PlaySpecific("decrease_bet", "decrease");
        }

        public virtual void OnBetDecreaseLongClick()
        {
            OnBetDecreaseClick();
        }

        public virtual void OnLineIncreaseClick()
        {
            PlaySpecific("increase_lines", "increase");
        }

        public virtual void OnLineIncreaseLongClick()
        {
            OnLineIncreaseClick();
        }

        public virtual void OnLineDecreaseClick()
        {
            PlaySpecific("decrease_lines", "decrease");
        }

        public virtual void OnLineDecreaseLongClick()
        {
            OnLineDecreaseClick();
        }

        public virtual void OnMultiplierIncreaseClick()
        {
            PlaySpecific("increase_multiplier", "increase");
        }

        public virtual void OnMultiplierIncreaseLongClick()
        {
            OnMultiplierIncreaseClick();
        }

        public virtual void OnMultiplierDecreaseClick()
        {
            PlaySpecific("decrease_multiplier", "decrease");
        }

        public virtual void OnMultiplierDecreaseLongClick()
        {
            OnMultiplierDecreaseClick();
        }

        public virtual void OnMaxBetClick()
        {
            // Max bet falls back to the spin click sound, not to a generic increase sound.
            PlaySpecific("max_bet", "spin_click");
        }

        public virtual void OnPaytableClick()
        {
            Play("paytable_click");
        }

        public virtual void OnSpinClick()
        {
            Play("spin_click");
        }

        /// <summary>
        /// Plays nothing here. Subclasses can override it to add a sound.
        /// </summary>
        public virtual void OnStopClick()
        {

        }

        public virtual void OnSpinLongClick()
        {
            OnSpinClick();
        }

        public virtual void OnDoubleClick()
        {

        }
    }
}
