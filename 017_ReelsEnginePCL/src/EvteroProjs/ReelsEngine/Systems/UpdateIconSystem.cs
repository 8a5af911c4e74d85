/*
 * Assigns new icon ids to symbol entities once a full reel's worth of them has been flagged ready
 * for calculation. Each update walks the flagged entities and counts them per reel in counters
 * that persist between updates. When a reel's count reaches the line count, every unplaced entity
 * of that reel gets its next id from the icon enumerator, written to the drawable component. The
 * flag is removed from each visited entity.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class UpdateIconSystem : AbstractSystem
    {
        private readonly Index enumerationIndex, drawableIdIndex, 
            calculationReadyIndex, reelIndex, positionInReelIndex;
        private readonly Filter symbolsFilter;
        private readonly IArrayHolder<Entity> symbols;

        private readonly IIconEnumerator iconEnumerator;
        private readonly IReelsConfig config;
        /// <summary>
        /// Per-reel count of flagged entities seen so far; it carries over between updates and is
        /// reset only on reaching LineCount.
        /// </summary>
        private readonly int[] reelMask;

        public UpdateIconSystem(Engine entitiesEngine, IIconEnumerator iconEnumerator, IReelsConfig config)
            : base(entitiesEngine)
        {
            this.iconEnumerator = iconEnumerator;
            this.config = config;
            reelMask = new int[config.ReelCount];

            enumerationIndex = entitiesEngine.GetComponentIndex(ComponentNames.EnumerationIndex);
            calculationReadyIndex = entitiesEngine.GetComponentIndex(ComponentNames.CalculationReadyFlag);
            drawableIdIndex = entitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            reelIndex = entitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            positionInReelIndex = entitiesEngine.GetComponentIndex(ComponentNames.PositionInReel);
           
            symbolsFilter = entitiesEngine.GetFilterByIndex(calculationReadyIndex);
            symbols = entitiesEngine.GetEntities(symbolsFilter);
        }

        public override void Update(GameTime time)
        {
            var entities = symbols.Array;
            for (var i = 0; i < entities.Length; ++i)
            {
                var reelNumber = entities[i].Get<int>(reelIndex);
                
                // Pre-increment fires on the LineCount-th entity: with LineCount 3, a reel counts
                // 1, 2, 3, then resets to 0 and its icons refresh. A reel number outside 0 to
                // ReelCount-1 throws on the array index.
                if (++reelMask[reelNumber] == config.LineCount)
                {
                    reelMask[reelNumber] = 0;
                    UpdateDrawableIconsID(entities, reelNumber);
                }
                entities[i].RemoveComponent(ComponentNames.CalculationReadyFlag);
            }
        }
        public void UpdateDrawableIconsID(Entity[] entities, int reel)
        {
            for (var i = 0; i < entities.Length; ++i)
            {
                // Only entities in the passed array, on the given reel and without a
                // PositionInReel value get a new id; positioned entities keep theirs.
                if (!entities[i].Get<int?>(positionInReelIndex).HasValue && reel == entities[i].Get<int>(reelIndex))
                {
                    var entityEnumerationIndex = entities[i].Get<uint>(enumerationIndex);
                    var newIconIndex = iconEnumerator.GetNext(reel, entityEnumerationIndex);
                    entities[i].Set(drawableIdIndex, newIconIndex);
                }
            }
        }
    }
}
