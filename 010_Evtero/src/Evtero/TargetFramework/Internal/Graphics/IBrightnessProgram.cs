/*
 * Write-only brightness input of a program.
 */
namespace Evtero.Graphics
{
    public interface IBrightnessProgram : IProgram
    {
        float Brightness
        {
            set;
        }
    }
}
