/*
 * Async step that runs over an array of SKU models of any SkuModel subtype.
 */
using System.Threading.Tasks;
using BRITEVEX.SkuHandler.API.Model;

namespace BRITEVEX.SkuHandler.API.Command
{
    public interface ISkuHandlerPostProcessorCommand
    {
        Task Execute<TModel>(TModel[] models) where TModel : SkuModel;
    }
}
