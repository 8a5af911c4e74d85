/*
 * Event-bus command that unpacks ShowWosParams into a call to IShowWosCommand.Execute and finishes
 * when that call completes. It sets no Result.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.SlotoCards.API.Commands.Params;
using BRITEVEX.SlotoCardsV2.API;

namespace BRITEVEX.SlotoCards.API.Commands
{
	public class ShowWosEventBusCommand : EventBusCommand<ShowWosParams>
	{
		private readonly IShowWosCommand _showWosCommand;

		public ShowWosEventBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, IShowWosCommand showWosCommand) : base(responseWithTopic, busService)
		{
			_showWosCommand = showWosCommand;
		}

		protected override async Task ProcessCommand(ShowWosParams param)
		{
			// Arguments go in the same order as the params constructor takes them.
			await _showWosCommand.Execute(param.ViewContext, param.AlbumId, param.CollectionId, param.ShinyAlbumInfo);
		}
	}
}
