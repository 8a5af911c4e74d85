/*
 * Checks a child controller added through AddAndWaitResult to a started parent. The child starts
 * and hands back the value it completes with. It then ends up disposed and detached from the
 * parent.
 */
using System.Threading.Tasks;
using Core.Controllers.Infra;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using Xunit;

namespace Renvatra.Tests.Controllers
{
    public class ChildControllerResultTests
    {
        private class ParentController : ControllerBase
        {
            protected override void OnInitialize() { }
            protected override void OnStart() { }
            protected override void OnStop() { }
            protected override void OnDispose() { }
        }

        private class AnswerController : ControllerWithResultBase<int>
        {
            protected override void OnInitialize() { }
            /// <summary>
            /// The controller completes as soon as it starts, so the awaited result needs no
            /// outside trigger.
            /// </summary>
            protected override void OnStart() => Complete(42);
            protected override void OnStop() { }
            protected override void OnDispose() { }
        }

        [Fact]
        public async Task A_child_added_to_a_running_parent_gives_its_result_and_is_then_removed_and_disposed()
        {
            var parent = new ControllerBuilder<ParentController>(new ParentController()).Build();
            parent.Start();
            var child = new AnswerController();

            int result = await parent.AddAndWaitResult<AnswerController, int>(new ControllerBuilder<AnswerController>(child));

            Assert.Equal(42, result);
            Assert.Equal(ControllerState.Disposed, child.State);
            // A null Parent shows the child was also removed from the parent, not only disposed.
            Assert.Null(child.Parent);
        }
    }
}
