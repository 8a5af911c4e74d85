namespace Evtero.TimeEngine { }
namespace Evtero.States.Transitions { }
