namespace Evtero.Graphics.Models
{
}
