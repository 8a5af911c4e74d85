namespace Evtero.Core.Configuration
{
}
