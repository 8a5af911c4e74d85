namespace Evtero.Core.Patterns.Initialization
{
}
