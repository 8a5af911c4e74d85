/*
 * Write-only hue input of a program.
 */
namespace Evtero.Graphics
{
    public interface IHueProgram : IProgram
    {
        float Hue
        {
            set;
        }
    }
}
