/*
 * Configures one controller through chained calls and initializes it when built.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace SYDENOR.Common.Controllers
{
    /// <summary>
    /// Fluid builder for controller. It reduce code of controller creation and start process.
    /// </summary>
    /// <typeparam name="T">Controller type</typeparam>
    public class ControllerBuilder<T> where T : ControllerBase
    {
        private readonly T _controller;

        public ControllerBuilder(T controller)
        {
            _controller = controller;
        }

        public ControllerBuilder<T> Set(Action<T> modifier)
        {
            modifier.Invoke(_controller);
            return this;
        }

        /// <summary>
        /// Casts the controller to TController through object, so a type the controller does not
        /// implement throws InvalidCastException.
        /// </summary>
        public ControllerBuilder<T> Set<TController>(Action<TController> modifier) where TController : class
        {
            modifier.Invoke((TController)(object)_controller);
            return this;
        }

        public ControllerBuilder<T> WithCanvas(ContainerNode canvas)
        {
            _controller.SetCanvas(canvas);
            return this;
        }

        /// <summary>
        /// Also sets the canvas to the context's View, and a later WithCanvas call replaces it.
        /// </summary>
        public ControllerBuilder<T> WithContext(IViewContext viewContext)
        {
            _controller.SetViewContext(viewContext);
            _controller.SetCanvas(viewContext.View);
            
            return this;
        }

        /// <summary>
        /// Calls Initialize, which throws unless the controller is still in Created state, so each
        /// builder builds only once.
        /// </summary>
        public T Build()
        {
            _controller.Initialize();
            return _controller;
        }

        /// <summary>
        /// A controller without fast initialization is initialized through TaskUtils.Run. Any other
        /// controller is initialized inline and returned as a completed task.
        /// </summary>
        public Task<T> BuildAsync()
        {
            if (!_controller.HasFastInitialization)
            {
                return TaskUtils.Run(Build);
            }
            
            return Task.FromResult(Build());
        }

        public Task<T> BuildAsyncLazy()
        {
            return BuildAsync();
        }
    }
}
