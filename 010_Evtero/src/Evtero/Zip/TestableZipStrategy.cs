namespace Evtero.Zip
{
    /// <summary>Tests that every entry decompresses and matches its stored CRC-32 (the thorough check).</summary>
    public class TestableZipStrategy : IZipStrategy
    {
        public bool CheckCrc
        {
            get { return true; }
        }
    }
}
