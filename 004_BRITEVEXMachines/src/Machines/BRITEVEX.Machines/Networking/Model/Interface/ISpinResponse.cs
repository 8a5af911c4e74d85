/*
 * Groups one spin response's sub-models: spin, wins, respins, sticky icons and progressives, each
 * behind its own interface.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model.Dto;

namespace BRITEVEX.Machines.Networking.Model.Interface
{
    public interface ISpinResponse
    {
        ISpinModel Spin { get; }

        IAllWinModel AllWins { get; }

        IRespinModel Respin { get; }

        IStickyIconsModel StickyIcons { get; }

        IProgressiveModel Progressive { get; }
    }
}
