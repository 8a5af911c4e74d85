/*
 * Strategy whose archive test reads every entry but skips the CRC comparison.
 */
namespace Evtero.Zip
{
    public class FullZipStrategy : IZipStrategy
    {
        public bool CheckCrc
        {
            get { return false; }
        }
    }
}
