using System.Threading.Tasks;
using SM.HiddenObject.Model;

namespace SM.HiddenObject.Service
{
    /// <summary>
    /// The hidden object feature as the lobby's icon asks it (HiddenObjectIconController): the running feature's model.
    /// </summary>
    public interface IHiddenObjectService
    {
        Task<HiddenObjectFeatureModel> GetFeatureModel();
    }
}
