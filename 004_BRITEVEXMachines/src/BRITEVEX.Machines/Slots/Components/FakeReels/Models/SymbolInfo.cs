/*
 * A plain mutable symbol record holding id, height, width and type. The copy constructor and Copy
 * both return a new instance with the same four values, so editing the copy leaves the source
 * unchanged.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Models
{
    public class SymbolInfo : ISymbolInfo
    {
        public SymbolInfo()
        {
        }
        public SymbolInfo(int id, int height, int width, SymbolTypes type)
        {
            Id = id;
            Height = height;
            Width = width;
            Type = type;
        }

        public SymbolInfo(ISymbolInfo source) : this(source.Id, source.Height, source.Width, source.Type)
        {
        }

        public int Id { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public SymbolTypes Type { get; set; }

        public ISymbolInfo Copy()
        {
            return new SymbolInfo(this);
        }
    }
}
