/*
 * Checks node helpers around a ControlNode that holds a StateMachine. FindByControl finds the node
 * two containers below the scene, events posted through it drive its machine, FindStateDuration
 * reads the length of a state's enter action, and Act.ChangeState returns an action that switches
 * state when it is stepped.
 */
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Xunit;

namespace Renvatra.Tests.Evtero.Ext
{
    public class NodeExtensionsTests
    {
        [Fact]
        public void NamedEventsDriveTheControlNodeFoundUnderAContainer()
        {
            var machine = new StateMachine(null);
            var idle = new BaseState { Id = "default" };
            var show = new BaseState { Id = "show", EnterAction = new EmptyAction(400) };
            machine.AddState(idle);
            machine.AddState(show);
            machine.AddTransition(new ParamEventTransition(show, "show"));
            machine.AddTransition(new ParamEventTransition(idle, "default"));
            var control = new ControlNode(null) { StateMachine = machine };
            var scene = new ContainerNode(null);
            var holder = new ContainerNode(null);
            scene.AddChild(holder);
            holder.AddChild(control);
            machine.Start();

            var found = scene.FindByControl();
            found.PostStateMachineEvent("show");

            Assert.Same(control, found);
            Assert.Same(show, machine.GetActiveStates()[0]);
            Assert.Equal(400f, control.FindStateDuration("show"));
            // An unknown state id gives 0 rather than an error.
            Assert.Equal(0f, control.FindStateDuration("missing"));

            // The returned action does nothing until Begin and a Step; a single 1 ms step is
            // enough to switch back to default.
            var back = Act.ChangeState(control, "default");
            back.Begin();
            back.Step(1);
            Assert.Same(idle, machine.GetActiveStates()[0]);
        }
    }
}
