/*
 * Builds a per-reel snapshot of the draw ids currently on the reels, which callers read through
 * GetDrawableId. On each Update, every entity that has reel, enumeration, line and drawable
 * components is visited. If its reel is spinning, has no forced id and the entity's relocated flag
 * is positive, the entity's drawable index is written into the snapshot. SetDrawableId forces a
 * value that freezes the snapshot for that reel until the reel starts again. OnReelStarting then
 * clears both the forced value and the snapshot.
 */
using Evtero;
using Evtero.Entities;
using Evtero.Tools.Collections;
using Evtero.Utils;
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot
{
    public class BottomLineCalculateSystem : AbstractBottomLineSystem, IDrawableSnapshot
    {
        protected readonly Index RelocatedIndex;
        protected readonly Index DrawableIndex;
        protected readonly Index ReelIndex;
        protected readonly Index EnumerationIndex;

        protected readonly IArrayHolder<Entity> RelocatedHolder;

        /// <summary>
        /// Holds one entry per reel. The value -1 means no id has been recorded since the reel last
        /// started.
        /// </summary>
        protected int[] DrawIdSnapshot;

        int[] _forcedDrawId;
        /// <summary>
        /// This is the sentinel for "no forced id". Forcing int.MaxValue as an id therefore cannot
        /// be told apart from having no forced id.
        /// </summary>
        const int _forcedDefaultValue = int.MaxValue;

        public BottomLineCalculateSystem(ReelEngine reelEngine)
            : base(reelEngine)
        {
            DrawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            RelocatedIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.RelocatedFlag);
            ReelIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex); ;
            Index lineIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            EnumerationIndex= _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);

            Filter targetFilter = _reelEngine.EntitiesEngine.GetFilterByIndex(ReelIndex, EnumerationIndex, lineIndex, DrawableIndex);
            RelocatedHolder = _reelEngine.EntitiesEngine.GetEntities(targetFilter);

            CreateDrawIdCollection(_reelEngine.InternalConfig.ReelCount);
        }

        public override void Update(GameTime time)
        {
            Entity[] entities = RelocatedHolder.Array;
            // When several relocated entities sit on the same reel, the one visited last in array
            // order supplies the snapshot value.
            for (uint indexEntity = 0; indexEntity < entities.Length; ++indexEntity)
            {
                int reel = entities[(int)indexEntity].Get<int>(ReelIndex);
                // The stopped check keeps the last value seen while spinning once the reel halts.
                // The forced check stops Update from overwriting an id set through SetDrawableId.
                if (!IsReelStoped(reel) && !IsHasForcedDrawId(reel) && entities[(int)indexEntity].Get<int>(RelocatedIndex) > 0)
                {
                    int drawableIndexValue = entities[(int)indexEntity].Get<int>(DrawableIndex);
                    SetDrawIdValue(reel, drawableIndexValue, DrawIdSnapshot);
                }
            }
        }

        void CreateDrawIdCollection(int reelsCount)
        {
            DrawIdSnapshot = new int[reelsCount];
            _forcedDrawId = new int[reelsCount];

            for (int i = 0; i < reelsCount; ++i)
            {
                SetDrawIdValue(i, _forcedDefaultValue, _forcedDrawId);
                SetDrawIdValue(i, -1, DrawIdSnapshot);
            }
        }

        /// <summary>
        /// A reel index outside the array is silently ignored. GetDrawableId and IsHasForcedDrawId
        /// index the arrays directly, so an out-of-range reel throws IndexOutOfRangeException
        /// there.
        /// </summary>
        protected static void SetDrawIdValue(int reel, int id, int[] target)
        {
            if (0 <= reel && reel < target.Length)
            {
                target[reel] = id;
            }
        }

        protected bool IsHasForcedDrawId(int reel)
        {
            return !(_forcedDrawId[reel] == _forcedDefaultValue);
        }

        /// <summary>
        /// Calling the base first sets the spinning bit, so the next Update starts sampling this
        /// reel into a snapshot that has just been reset to -1.
        /// </summary>
        public override void OnReelStarting(int reel)
        {
            base.OnReelStarting(reel);

            SetDrawIdValue(reel, _forcedDefaultValue, _forcedDrawId);
            SetDrawIdValue(reel, -1, DrawIdSnapshot);
        }

        public int GetDrawableId(int reelIndex)
        {
            return DrawIdSnapshot[reelIndex];
        }

        /// <summary>
        /// The id is written to both arrays, so GetDrawableId returns it at once and Update leaves
        /// it alone until the reel starts again.
        /// </summary>
        public void SetDrawableId(int reelIndex, int id)
        {
            SetDrawIdValue(reelIndex, id, _forcedDrawId);
            SetDrawIdValue(reelIndex, id, DrawIdSnapshot);
        }
    }
}
