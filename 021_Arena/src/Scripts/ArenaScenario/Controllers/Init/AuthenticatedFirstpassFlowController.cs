/*
 * Runs every registered authenticated first-pass initializer at the same time when the controller
 * starts, and then completes the controller with the Normal result. Each initializer gets this
 * controller instance as its argument. The controller holds no other state, and its initialize,
 * stop and dispose hooks do nothing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Init.Firstpass;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Arena.Init
{
	public class AuthenticatedFirstpassFlowController : ControllerWithResultBase<FirstpassFlowResult>
	{
		private readonly ICommandFactory _commandFactory;
		private readonly ExecutionStrategies _executionStrategies;
		private readonly IControllerFactory _controllerFactory;
		private readonly IOverlayFactory _overlayFactory;
        private readonly System.Collections.Generic.IEnumerable<IAuthenticatedFirstpassInitializer> _initializers;

		public AuthenticatedFirstpassFlowController(ICommandFactory commandFactory, 
                                                    ExecutionStrategies executionStrategies, 
                                                    IControllerFactory controllerFactory, 
                                                    IOverlayFactory overlayFactory, 
                                                    System.Collections.Generic.IEnumerable<IAuthenticatedFirstpassInitializer> initializers)
		{
			_commandFactory = commandFactory;
			_executionStrategies = executionStrategies;
			_controllerFactory = controllerFactory;
			_overlayFactory = overlayFactory;
                        _initializers = initializers;
		}


        /// <summary>
        /// ToArray forces the lazy Select, so every Execute call starts once before the wait
        /// begins. With no initializers, WhenAll returns a task that has already completed. If any
        /// initializer faults, the combined task faults too.
        /// </summary>
        public Task InitializersFlow()
        {
            return Task.WhenAll(_initializers.Select(i => i.Execute(this)).ToArray());
		}

		protected override void OnDispose()
		{
		}

		protected override void OnInitialize()
		{
		}

		/// <summary>
		/// Complete is only reached after every initializer task has finished. If one of them
		/// faults, the await rethrows and Complete is not called.
		/// </summary>
		protected override async void OnStart()
		{
            await InitializersFlow();

			Complete(FirstpassFlowResult.Normal);
		}

		protected override void OnStop()
		{
		}
	}
}
