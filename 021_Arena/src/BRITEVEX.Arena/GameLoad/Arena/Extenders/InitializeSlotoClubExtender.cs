/*
 * Obtains the SlotoClub init command from the factory, awaits it and publishes the resulting model
 * repository under "ISlotoClubModelRepository"; a failing command prevents the result from being
 * set.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.SlotoClub.Command;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitializeSlotoClubExtender : TaskResultNodeBase
    {
        private readonly ICommandFactory _commandFactory;

        public InitializeSlotoClubExtender(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public override async Task Execute()
        {
            var model = await _commandFactory.Get<InitSlotoClubModelRepositoryCommand>().Execute();

            SetResult("ISlotoClubModelRepository", model);
        }
    }
}
