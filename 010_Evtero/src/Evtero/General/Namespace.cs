namespace Evtero.General
{
}
