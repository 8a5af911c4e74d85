/*
 * Runs named animations from a lookup table and tracks each run until it ends. PlayAnimation finds
 * the executer by id and registers it under a fresh transaction id. It then starts the executer
 * with a context whose Ended callback runs the caller's action and drops the tracking entry. Init
 * must run before any play, set or dispose call, because those calls use the table it stores.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class AnimationManager : IDisposable
    {
        public Dictionary<string, List<IFeatureExecuter>> MonitorAnimation = new Dictionary<string, List<IFeatureExecuter>>();

        private Dictionary<string, IFeatureExecuter> _animCollection;
        private ArtEngineContext _context;
        private ResourceManager _resource;

        public void Init(Dictionary<string, IFeatureExecuter> animCollection)
        {
            _animCollection = animCollection;
        }

        public void Init(Dictionary<string, IFeatureExecuter> animCollection
            , AnimationRepository animationRepository
            , ConfAnimationParser confAnimationParser
            , ArtEngineContext context, ResourceManager resource)
        {
            _animCollection = animCollection;
            _context = context;
            _resource = resource;
        }

        public void PlayAnimation(string featureId, string animId, string trigger, IDataMessage msg
            , Action action = null)
        {
            var animation = GetAnimation(animId);
            // The GUID suffix gives each run its own key, so repeated plays of one animation don't
            // collide in MonitorAnimation.Add, which throws on duplicate keys.
            var transId = $"{animId}__-__{Guid.NewGuid()}";
            var animationList = new List<IFeatureExecuter> {animation};
            MonitorAnimation.Add(transId, animationList);
            var animContext = new AnimationContext(featureId, animId, trigger, transId, new CancellationContextDto(), msg,
                animationList);

            // Ended is set before Exec, so an animation that finishes synchronously still runs the
            // callback and clears its entry.
            animContext.Ended = () =>
            {
                action?.Invoke();
                MonitorAnimation.Remove(transId);
            };

            animation.Exec(animContext);
        }


        public void SetFeatureExecuter(string key, IFeatureExecuter featureExecuter)
        {
            _animCollection[key] = featureExecuter;
        }

        public bool IsActive(string key)
        {
            // Keys here are transaction ids, not animation ids, and an unknown key counts as
            // inactive.
            if (!MonitorAnimation.ContainsKey(key))
                return false;
            return MonitorAnimation[key].Count != 0;
        }


        private IFeatureExecuter GetAnimation(string key)
        {
            try
            {
                return _animCollection[key];
            }
            catch (KeyNotFoundException e)
            {
                throw new ArtEngineException("AnimationManager no found animation: " + key + " \n " + e.ToString());
            }
        }

        public void Dispose()
        {
            // Disposes every registered executer and then empties the table, so later lookups fail
            // with ArtEngineException.
            foreach (var kvp in _animCollection)
            {
                kvp.Value.Dispose();
            }

            _animCollection.Clear();
        }
    }
}
