/*
 * Event-bus command that fetches collectibles package info for the requested package ids and
 * stores the API's answer as the command's Result.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.SlotoCards.API.API;
using BRITEVEX.SlotoCards.API.Commands.Params;

namespace BRITEVEX.SlotoCards.API.Commands
{
	public class GetCollectiblesPackagesInfoCommand : EventBusCommand<GetCollectiblesPackagesInfoCommandParams>
	{
		private readonly ICollectiblesApi _collectiblesApi;
		
		public GetCollectiblesPackagesInfoCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, 
			ICollectiblesApi collectiblesApi) : base(responseWithTopic, busService)
		{
			_collectiblesApi = collectiblesApi;
		}

		protected override async Task ProcessCommand(GetCollectiblesPackagesInfoCommandParams param)
		{
			// An exception from the API call comes out of this await to the base command.
			Result = await _collectiblesApi.GetPackagesInfo(param.PackageIds);
		}
	}
}
