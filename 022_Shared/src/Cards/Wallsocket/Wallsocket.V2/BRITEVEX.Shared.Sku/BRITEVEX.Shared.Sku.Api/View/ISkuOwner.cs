/*
 * Receives SKU icons and a text, and reports through a flag whether it supports text.
 */
namespace BRITEVEX.SkuHandler.API.View
{
    public interface ISkuOwner
    {
        bool IsSupportText { get; }
        
        void AddSku(ISkuIcon skuIcon);
        void SetText(string description);
    }
}
