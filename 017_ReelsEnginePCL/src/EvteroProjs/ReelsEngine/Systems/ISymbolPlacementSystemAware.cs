/*
 * Lets a SymbolPlacementSystem be injected into or read from an implementer.
 */
namespace ReelsEngine.Systems
{
    public interface ISymbolPlacementSystemAware
    {
        SymbolPlacementSystem SymbolPlacementSystem { get; set; }
    }
}
