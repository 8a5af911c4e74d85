/*
 * Slot factory that starts with no slots and registers a game id the first time it is asked about
 * it. The slot dictionary uses the injected id comparer. Each registered entry is a Lazy that
 * builds its SlotData only when its value is first read.
 */
using System;
using System.Collections.Generic;
using ArtEngine.Base.ArtEngine.Loader;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Arena.GameMode
{
    public class SlotFactorySelfRegistered : SlotFactoryBase
    {
        public SlotFactorySelfRegistered(ComponentFactory controllerContext, ISlotIdComparer idComparer,
            ISlotContextInitializer contextInitializer, ConfigLoader streamJson) : base(controllerContext, idComparer, contextInitializer,
                                                                     streamJson)
        {
        }
        protected override Dictionary<int, Lazy<SlotData>> GetSlots()
        {
            return new Dictionary<int, Lazy<SlotData>>(_idComparer);
        }
        /// <summary>
        /// An id unknown to the base is first added with AddSlot, and then the base is asked again,
        /// so the answer is whatever it decides for the new entry.
        /// </summary>
        public override bool IsSupported(int gameId)
        {
            if (!base.IsSupported(gameId))
            {
                AddSlot(gameId, CreateSlotData(gameId));
            }
            return base.IsSupported(gameId);
        }
        /// <summary>
        /// The engine is created from the stream config with the id as a string and MultiEngine
        /// params, then executed with a fresh context from the initializer; none of this runs until
        /// Lazy.Value is read.
        /// </summary>
        private Lazy<SlotData> CreateSlotData(int gameId)
        {
            return new Lazy<SlotData>(() =>
            {
                return new SlotEngine(_streamJson, gameId.ToString(),
                    _versions7, SlotParams.MultiEngine)
                             .Execute(_controllerContext, _contextInitializer.Create(),
                                 null, null);
            });
        }
    }
}
