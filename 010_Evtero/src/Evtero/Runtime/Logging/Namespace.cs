namespace Evtero.Runtime.Logging
{
}
