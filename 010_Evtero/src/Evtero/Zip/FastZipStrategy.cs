/*
 * Same behaviour as FullZipStrategy: archive tests skip the CRC comparison.
 */
namespace Evtero.Zip
{
    public class FastZipStrategy : FullZipStrategy
    {
    }
}
