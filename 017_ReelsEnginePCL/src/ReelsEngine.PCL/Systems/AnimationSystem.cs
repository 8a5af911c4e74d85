/*
 * Starts, stops and advances interval actions taken from a symbol's scene icon. StartAnimation
 * finds the icon through the entity's reel and drawable indices and looks up the named action. It
 * adds that one action instance to the action set of every process-animation entity, then tags the
 * requesting entity with a DrawAnimation component that points at the same instance. Each frame,
 * Update steps every action in those sets. When an action is done, Update drops it from the set
 * and strips DrawAnimation from each tagged entity holding that exact instance. StopAnimation and
 * StopAllAnimations undo the same bookkeeping on request.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using Evtero.Scene;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class AnimationSystem : AbstractSystem
    {
        private readonly Index _drawIndex;
        private readonly Index _reelIndex;
        private readonly Index _drawAnimationIndex;
        private readonly Index _processAnimationIndex;

        /// <summary>
        /// Entities that own an action set; every started action is added to each of them, so one
        /// icon action can be stepped through several sets.
        /// </summary>
        private readonly IArrayHolder<Entity> _processAnimationEntities;
        /// <summary>
        /// Entities tagged with the action they started; StopAllAnimations and Update walk these to
        /// end or untag them.
        /// </summary>
        private readonly IArrayHolder<Entity> _drawAnimationSymbols;

        private readonly IIconModel _iconModel;

        public AnimationSystem(Engine engine, IIconModel iconModel) : base(engine)
        {
            _iconModel = iconModel;

            _drawIndex = engine.GetComponentIndex(ComponentNames.DrawableIndex);
            _reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            _drawAnimationIndex = engine.GetComponentIndex(ComponentNames.DrawAnimation);
            _processAnimationIndex = engine.GetComponentIndex(ComponentNames.ProcessAnimation);

            var processAnimationFilter = engine.GetFilterByIndex(_processAnimationIndex);
            _processAnimationEntities = engine.GetEntities(processAnimationFilter);

            var drawAsymbolFilter = engine.GetFilterByIndex(_drawAnimationIndex);
            _drawAnimationSymbols = engine.GetEntities(drawAsymbolFilter);
        }
        /// <summary>
        /// Overridable lookup; a null icon makes both StartAnimation and StopAnimation return false
        /// without changing anything.
        /// </summary>
        protected virtual SceneObject GetSceneIcon(int reelIndex, int drawIndex)
        {
            return _iconModel.Icon(reelIndex, drawIndex, true);
        }
        /// <summary>
        /// Returns false when there is no icon or the icon has no action under this name; otherwise
        /// it registers the action and returns true.
        /// </summary>
        public virtual bool StartAnimation(Entity entity, FastString animation)
        {
            var drawIndex = entity.Get<int>(_drawIndex);
            int reelIndex = entity.Get<int>(_reelIndex);
            var sceneIcon = this.GetSceneIcon(reelIndex, drawIndex);

            if (sceneIcon != null)
            {
                AbstractIntervalAction action;
                if (sceneIcon.Actions.TryGetValue(animation, out action))
                {
                    var entities = _processAnimationEntities.Array;
                    StartAnimations(sceneIcon, entities, action);
                    // The DrawAnimation component holds the same instance that went into the sets,
                    // which is what lets Update match it by reference later.
                    entity.AddComponent<AbstractIntervalAction>(ComponentNames.DrawAnimation, action);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Begin runs only when Add returns true. With two process entities whose sets both lack
        /// the action, Begin therefore runs twice on the same instance; a set that already holds it
        /// causes no Begin.
        /// </summary>
        protected virtual void StartAnimations(SceneObject sceneIcon, Entity[] entities, AbstractIntervalAction action)
        {
            foreach (var drawable in entities)
            {
                SetArray<AbstractIntervalAction> value = drawable.Get<SetArray<AbstractIntervalAction>>(_processAnimationIndex);
                if(value.Add(action))
                    action.Begin();
            }
        }

        /// <summary>
        /// Tagged actions are ended and untagged first, then every process set is emptied, so
        /// nothing is left to step on the next Update.
        /// </summary>
        public virtual void StopAllAnimations()
        {
            var array = _drawAnimationSymbols.Array;
            foreach (var entity in array)
            {
                var action = entity.Get<AbstractIntervalAction>(_drawAnimationIndex);
                action.End();
                entity.RemoveComponent(ComponentNames.DrawAnimation);
            }

            array = _processAnimationEntities.Array;
            foreach (var entity in array)
            {
                var value = entity.Get<SetArray<AbstractIntervalAction>>(_processAnimationIndex);
                value.Clear();
            }
        }
        /// <summary>
        /// Uses the same icon and name lookup as StartAnimation; it returns false and leaves the
        /// entity tagged when either lookup misses.
        /// </summary>
        public virtual bool StopAnimation(Entity entity, FastString animation)
        {
            var drawIndex = entity.Get<int>(_drawIndex);
            var reelIndex = entity.Get<int>(_reelIndex);
            var sceneIcon = this.GetSceneIcon(reelIndex, drawIndex);

            if (sceneIcon != null)
            {
                AbstractIntervalAction action;
                if (sceneIcon.Actions.TryGetValue(animation, out action))
                {
                    var entities = _processAnimationEntities.Array;
                    StopAnimations(sceneIcon, entities, action);
                    // Only this entity loses its tag; other entities tagged with the same action
                    // keep theirs.
                    entity.RemoveComponent(ComponentNames.DrawAnimation);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// End is called once per process entity, whether or not Remove found the action there.
        /// With three such entities, End runs three times.
        /// </summary>
        protected virtual void StopAnimations(SceneObject sceneIcon, Entity[] entities, AbstractIntervalAction action)
        {
            foreach (var drawable in entities)
            {
                var value = drawable.Get<SetArray<AbstractIntervalAction>>(_processAnimationIndex);
                value.Remove(action);

                action.End();
            }
        }

        /// <summary>
        /// Each action advances by time.ElapsedTime.Milliseconds per frame.
        /// </summary>
        public override void Update(GameTime time)
        {
            var array = _processAnimationEntities.Array;
            foreach (var drawable in array)
            {
                var value = drawable.Get<SetArray<AbstractIntervalAction>>(_processAnimationIndex);
                for (int i = 0; i < value.Array.Length; i++)
                {
                    var action = value.Array[i];
                    action.Step(time.ElapsedTime.Milliseconds);

                    if (action.IsDone)
                    {
                        value.Remove(action);

                        var drawAnimationEntities = _drawAnimationSymbols.Array;
                        for (int j = 0; j < _drawAnimationSymbols.Array.Length; j++)
                        {
                            // ReferenceEquals compares the instance rather than the animation
                            // name, so only entities tagged with this exact finished action are
                            // untagged.
                            if (ReferenceEquals(drawAnimationEntities[j].Get<AbstractIntervalAction>(_drawAnimationIndex), action))
                            {
                                drawAnimationEntities[j].RemoveComponent(ComponentNames.DrawAnimation);
                            }
                        }
                    }
                }
            }
        }
    }
}
