namespace Evtero.Zip
{
    /// <summary>For archives opened to read a few entries (e.g. a package's version.info): the test
    /// only checks that entries decompress, skipping the CRC-32 comparison, as FullZipStrategy does.</summary>
    public class FastZipStrategy : FullZipStrategy
    {
    }
}
