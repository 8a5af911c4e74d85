/*
 * Handles the AcquireAndUpdateFriendsPermission bus command: it shows the IDFA step, requests the
 * Friends permission and, when granted, refreshes user info and then the friends cache. The steps
 * run strictly in order. The stop token is checked before each refresh, so a cancelled caller
 * skips the remaining work.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Utils;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Idfa.API.Events;
using BRITEVEX.Shared.Common;
using BRITEVEX.Social.Facebook.Permissions;
using BRITEVEX.Social.Friends;

namespace BRITEVEX.Shared.SocialNetwork
{
	public class AcquireFriendsPermissionAndUpdateCommand : EventBusCommand<AcquireFriendsPermissionAndUpdateParams>
	{
		private readonly ICommandFactory _commandFactory;
		private readonly IExecutionStrategies _executionStrategies;
		private readonly ISocialFriendsCache _socialFriendsCache;
		private readonly GenericCommandProxy _commandProxy;

		public AcquireFriendsPermissionAndUpdateCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, ICommandFactory commandFactory,
			IExecutionStrategies executionStrategies, ISocialFriendsCache socialFriendsCache, GenericCommandProxy commandProxy)
			: base(responseWithTopic, busService)
		{
			_commandFactory = commandFactory;
			_executionStrategies = executionStrategies;
			_socialFriendsCache = socialFriendsCache;
			_commandProxy = commandProxy;
		}

		protected override async Task ProcessCommand(AcquireFriendsPermissionAndUpdateParams param)
		{
			var showIdfaParams = new ShowIdfaCommandParams
			{
				ViewContext = param.ViewContext,
				StopToken = param.StopToken,
				WithRelogin = true
			};

			// Awaited to completion before the permission request; its outcome does not change
			// what follows.
			await _commandProxy.Execute("IdfaTopic", "ShowIdfa", showIdfaParams);

			var permissionsCommand = _commandFactory.Get<PermissionsCommand>();

			// The global:: prefix is needed because the enclosing BRITEVEX.Shared.SocialNetwork
			// namespace would otherwise shadow the root SocialNetwork namespace. The request is
			// wrapped by the no-internet retry strategy and by the recoverable-exception strategy,
			// whose fallback here is false.
			var result = await Exec.AsyncBlock(() => permissionsCommand.AcquirePermission(param.Source, global::SocialNetwork.Permissions.Permission.Friends))
				.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, param.ViewContext, false, param.StopToken))
				.With(func => _executionStrategies.ReturnOnRecoverableException(func, false))
				.Build();

			// Result holds the grant outcome even when the later refreshes are skipped.
			Result = result;

			if (!param.StopToken.IsCancellationRequested && result)
			{
				await _commandFactory.Get<UpdateUserInfoCommand>().Execute();
				if (!param.StopToken.IsCancellationRequested)
				{
					await _socialFriendsCache.UpdateFriendsCache();
				}
			}
		}
	}
}
