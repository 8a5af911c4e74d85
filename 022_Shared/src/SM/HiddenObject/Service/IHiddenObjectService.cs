/*
 * Async contract that yields the hidden object feature model.
 */
using System.Threading.Tasks;
using SM.HiddenObject.Model;

namespace SM.HiddenObject.Service
{
    public interface IHiddenObjectService
    {
        Task<HiddenObjectFeatureModel> GetFeatureModel();
    }
}
