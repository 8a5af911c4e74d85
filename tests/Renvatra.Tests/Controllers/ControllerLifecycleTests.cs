/*
 * Checks the controller lifecycle. Build leaves a controller Initialized, and Start makes it
 * Running with its view on the canvas. A child added to a running parent starts at once. Disposing
 * the parent cancels its stop token, stops and disposes both controllers, and removes their views.
 */
using System.Collections.Generic;
using Core.Controllers.Infra;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using Xunit;

namespace Renvatra.Tests.Controllers
{
    public class ControllerLifecycleTests
    {
        /// <summary>
        /// Logs each lifecycle hook under its name and adds or removes its own node on the canvas.
        /// The test can then read the call order and count canvas children per running controller.
        /// </summary>
        private class RecordingController : ControllerBase
        {
            private readonly string _name;
            private readonly List<string> _log;
            private readonly ContainerNode _view = new ContainerNode(null);

            public RecordingController(string name, List<string> log)
            {
                _name = name;
                _log = log;
            }

            public ContainerNode CanvasNode => Canvas;

            protected override void OnInitialize() => _log.Add(_name + " init");

            protected override void OnStart()
            {
                _log.Add(_name + " start");
                Canvas?.AddChild(_view);
            }

            protected override void OnStop()
            {
                _log.Add(_name + " stop");
                Canvas?.RemoveChild(_view);
            }

            protected override void OnDispose() => _log.Add(_name + " dispose");
        }

        [Fact]
        public void A_built_controller_runs_on_its_canvas_and_stops_and_disposes_its_children_in_order()
        {
            var log = new List<string>();
            var canvas = new ContainerNode(null);
            var parent = new ControllerBuilder<RecordingController>(new RecordingController("parent", log))
                .WithCanvas(canvas)
                .Build();
            Assert.Equal(ControllerState.Initialized, parent.State);

            parent.Start();
            Assert.Equal(ControllerState.Running, parent.State);
            Assert.Single(canvas.Children);
            // The token is kept before Dispose so its cancellation can still be checked
            // afterwards.
            var stopToken = parent.StopToken;

            // a child added to a running parent starts at once
            var child = new ControllerBuilder<RecordingController>(new RecordingController("child", log)).WithCanvas(canvas).Build();
            parent.AddController(child);
            Assert.Equal(ControllerState.Running, child.State);
            Assert.Same(parent, child.Parent);
            Assert.Equal(2, canvas.Children.Count);

            parent.Dispose();

            Assert.True(stopToken.IsCancellationRequested);
            Assert.Equal(ControllerState.Disposed, parent.State);
            Assert.Equal(ControllerState.Disposed, child.State);
            Assert.Empty(canvas.Children);
            // Expected order: the child stops before the parent and is disposed before the parent,
            // and every stop comes before any dispose.
            Assert.Equal(new[]
            {
                "parent init", "parent start", "child init", "child start",
                "child stop", "parent stop", "child dispose", "parent dispose"
            }, log);
        }

        [Fact]
        public void A_controller_cannot_start_before_it_is_initialized()
        {
            var controller = new RecordingController("c", new List<string>());
            // This controller was never built through ControllerBuilder, so it is not initialized
            // and Start throws.
            Assert.Throws<System.InvalidOperationException>(() => controller.Start());
        }
    }
}
