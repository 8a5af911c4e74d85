/*
 * Write-only inputs of a blur program: the blur size vector and the color parameters.
 */
namespace Evtero.Graphics
{
    public interface IBlurProgram : IProgram
    {
        Vector2D BlurSize
        {
            set;
        }

        BlurColorParameters ColorParameters
        {
            set;
        }
    }
}
