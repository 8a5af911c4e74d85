/*
 * Base for the wand root controllers; subclasses add children in OnStart through AddController,
 * which builds each child from the factory and gives it this controller's view context.
 */
using System;
using Autofac;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.ShinyWand.Controller.Main
{
    public abstract class ShinyWandMainControllerBase : ControllerBase
    {
        private readonly IControllerFactory _controllerFactory;

        protected ShinyWandMainControllerBase(IControllerFactory controllerFactory)
        {
            _controllerFactory = controllerFactory;
        }

        protected override void OnInitialize()
        {
        }


        protected void AddController<T>(Action<T> prepareAction = null) where T : ControllerBase
        {
            var controller = _controllerFactory
                .CreateEx<T>()
                .Build();

            // Set before prepareAction runs, so setup code already sees the parent's context.
            controller.SetViewContext(ViewContext);

            prepareAction?.Invoke(controller);

            // Hands the built child to the ControllerBase overload that takes an instance.
            AddController(controller);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
