using ReelsEngine;
using System;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.DefaultReelsEngine
{
    public class DefaultInternalReelsConfig : InternalReelsConfig
    {
        private readonly Vector2D _slotSize;
        private readonly int _lineCount;

        public DefaultInternalReelsConfig(IReelsConfig config)
            : base(config, 0)
        {
            // Example: Offset.Y = -200 and SymbolSize.Y = 100 give lineSpace 2. With LineCount 3
            // that makes _lineCount 6 and a slot height of 500. Convert.ToInt32 rounds the ratio,
            // and Math.Abs makes a negative offset count the same as a positive one.
            int lineSpace = Math.Abs(Convert.ToInt32(config.Offset.Y / config.SymbolSize.Y));
            _lineCount = config.LineCount + 1 + lineSpace;
            _slotSize = new Vector2D(config.SlotSize.X, config.SymbolSize.Y * (_lineCount - 1));
        }

        public override int LineCount
        {
            get { return _lineCount; }
        }

        public override Vector2D SlotSize
        {
            get { return _slotSize; }
        }
    }
}
