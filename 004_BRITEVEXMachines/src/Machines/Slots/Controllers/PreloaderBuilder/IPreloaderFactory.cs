/*
 * Factory contract whose Build method returns a PreloaderBase.
 */
using BRITEVEX.Machines.UI.Controls;

namespace BRITEVEX.Machines.Controllers.PreloaderBuilder
{
    public interface IPreloaderFactory
    {
        PreloaderBase Build();
    }
}
