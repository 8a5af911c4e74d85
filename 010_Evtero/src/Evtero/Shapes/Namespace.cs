namespace Evtero.Shapes
{
}
