/*
 * Strategy whose archive test also compares each entry's CRC.
 */
namespace Evtero.Zip
{
    public class TestableZipStrategy : IZipStrategy
    {
        public bool CheckCrc
        {
            get { return true; }
        }
    }
}
