/*
 * Supplies an IAccelerometer instance asynchronously.
 */
using System.Threading.Tasks;

namespace SYDENOR.Common.Sensors
{
    public interface IAccelerometerFactory
    {
        Task<IAccelerometer> Create();
    }
}
