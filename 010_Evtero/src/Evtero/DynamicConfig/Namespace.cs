namespace Evtero.DynamicConfig
{
}
