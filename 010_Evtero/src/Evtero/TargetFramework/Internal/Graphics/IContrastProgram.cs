/*
 * Write-only contrast input of a program.
 */
namespace Evtero.Graphics
{
    public interface IContrastProgram : IProgram
    {
        float Contrast
        {
            set;
        }
    }
}
