using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Clans.API.Interfaces.Command
{
	/// <summary>
	/// Joins a clan using QuickJoin procedure.
	/// </summary>
    public interface IQuickJoinToClanCommand
    {
        Task Execute(IControllerBase controller);
    }
}
