/*
 * Generic, contravariant view contract that receives a TDataType model plus an integer tag.
 */
namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    public interface IControlDataView<in TDataType>
    {
        void SetData(TDataType model, int tag);
    }
}
