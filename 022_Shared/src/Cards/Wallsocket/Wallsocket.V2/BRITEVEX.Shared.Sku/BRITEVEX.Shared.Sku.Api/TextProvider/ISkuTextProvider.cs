using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.SkuHandler.API.Model;

namespace BRITEVEX.SkuHandler.API.TextProvider
{
    public interface ISkuTextProvider
    {
        /// <summary>
        /// Returns formatted text with sku token to send to one or many skus.
        /// be sure to call Setup before any call of GetText
        /// </summary>
        /// <param name="skuModel">Model to transfer into text</param>
        /// <returns>Formatted sku token text</returns>
        string GetText(SkuModel skuModel);

        /// <summary>
        /// Fetch all embedded config use for text. This method should be called before.
        /// </summary>
        /// <param name="sku">Sku's to extract</param>
        /// <param name="customAssetKey">Manual override of sku path</param>
        /// <param name="token">Cancellation token</param>
        Task Setup<TModel>(TModel[] sku, string customAssetKey = null, CancellationToken token = default) where TModel : SkuModel;
    }
}
