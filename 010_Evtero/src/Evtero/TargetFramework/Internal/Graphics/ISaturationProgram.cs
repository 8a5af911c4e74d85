/*
 * Write-only saturation input of a program.
 */
namespace Evtero.Graphics
{
    public interface ISaturationProgram : IProgram
    {
        float Saturation
        {
            set;
        }
    }
}
