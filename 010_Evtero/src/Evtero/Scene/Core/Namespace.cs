namespace Evtero.Scene.Core
{
}
