/*
 * Base controller that creates its child controllers one at a time, in the order of the given
 * types. It awaits each one before creating the next and completes with Unit.Nothing after the
 * last has been awaited. An empty list completes at once.
 */
using SYDENOR.Common.Controllers.Infra;
using System;
using System.Collections.Generic;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using Evtero;

namespace BRITEVEX.Shared
{
	public abstract class SequentialChildExecutionController : ControllerWithResultBase
	{
		private readonly IEnumerable<Type> _childControllerTypes;
		private readonly BRITEVEX.AutofacExtensions.Factories.ControllerFactory _controllerFactory;


		protected SequentialChildExecutionController(IEnumerable<Type> childControllerTypes, BRITEVEX.AutofacExtensions.Factories.ControllerFactory controllerFactory)
		{
			_childControllerTypes = childControllerTypes;
			_controllerFactory = controllerFactory;
		}

		public override bool HasFastInitialization => true;

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			foreach (var childControllerType in _childControllerTypes)
			{
				await this.CreateAndAddController<Unit>(childControllerType, _controllerFactory);
			}

			Complete(Unit.Nothing);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}
	}
}
