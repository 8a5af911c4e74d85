namespace Evtero.Zip
{
    /// <summary>How thoroughly <see cref="ZipArchive{TStrategy}.TestArchive"/> checks an archive.</summary>
    public interface IZipStrategy
    {
        bool CheckCrc { get; }
    }
}
