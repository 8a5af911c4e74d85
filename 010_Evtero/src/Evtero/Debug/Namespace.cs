namespace Evtero.Debug
{
}
