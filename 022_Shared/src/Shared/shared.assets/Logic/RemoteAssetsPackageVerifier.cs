/*
 * Checks that a downloaded remote asset package file is intact before use. Verify accepts only
 * RemoteAssetsPackage resources and finds the package's version record through the provider. It
 * then tests the stored file as a zip archive and, when thorough is set and the zip test passes,
 * compares the file's CRC32 with the one in that record. Failures are logged and return false,
 * except a null resource, which throws.
 */
using System;
using System.IO;
using Evtero.Zip;
using RemoteResources;
using BRITEVEX.Shared.Assets.Model;

namespace BRITEVEX.Shared.Assets.Logic
{
  /// <summary>
  ///   Уменьшает вероятность использования поврежденных файлов "со стороны" 
  ///   посредством проверки полноты загрузки сначала по длинне файла, потом по crc
  /// </summary>
  public class RemoteAssetsPackageVerifier : IRemoteResourceVerifier
  {
    private const int BufferSize = 4096;

    private readonly RemoteAssetsProvider _provider;
    private readonly IRemoteResourceStorage _storage;
    private readonly IRemoteResourceLogger _logger;

    public RemoteAssetsPackageVerifier(IRemoteResourceStorage storage, RemoteAssetsProvider provider, IRemoteResourceLogger logger)
    {
      _provider = provider;
      _storage = storage;
      _logger = logger;
    }

    public bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough)
    {
      var package = resource as RemoteAssetsPackage;
      // The cast gives null for a null resource and for a resource of another type alike, so null
      // is told apart here: it throws, while other types just fail.
      if (package == null)
      {
        if (resource == null)
        {
          _logger.Fatal("Resource is null", (Exception)null);
          throw new ArgumentNullException("resource");
        }

        _logger.Error(string.Format("Not supported resource [{0}] type [{1}]", resource.BundleId, resource.GetType()), (Exception)null);
        return false;
      }

      // Without a version record there is no expected CRC, so the check fails here.
      PackageVersion version = _provider.GetVersion(package.BundleId, package.Version);
      if (version == null)
      {
        _logger.Error(string.Format("Incompatible Package[{0}] version[{1}]", package.BundleId, package.Version), (Exception)null);
        return false;
      }

      // Заранее записано в FileName. Такая связанность ОК, так как этот класс не предназначен для переиспользования
      string fileName = package.FileName;

      bool result = VerifyZip(fileName);
      if (result)
      {
        if (thorough)
          return VerifyCrc32(fileName, version.Crc32);
      }

      return result;
    }

    private bool VerifyZip(string fileName)
    {
      // Stays false when opening or testing throws, so an exception logs a Fatal entry and then
      // the Error below as well.
      bool result = false;
      try
      {
        using (Stream reader = _storage.OpenRead(fileName))
        using (var zipFile = new ZipArchive<TestableZipStrategy>(reader, true, false))
          result = zipFile.TestArchive();
      }
      catch (Exception e)
      {
        _logger.Fatal(string.Format("Failed to validate zip for remote resource [{0}]", fileName), e);
      }

      if (!result)
        _logger.Error(string.Format("Zip validation failed for remote resource [{0}]", fileName), (Exception)null);

      return result;
    }

    private bool VerifyCrc32(string fileName, string expectedCrc)
    {
      var crc = new Crc32();
      bool result = false;
      try
      {
        // The expected checksum is hex text, e.g. "1A2B3C4D" parses to 439041101; text that is not
        // valid hex throws, and the catch turns that into a failed check.
        uint parsedCrc = Convert.ToUInt32(expectedCrc, 16);
        using (var reader = _storage.OpenRead(fileName))
        {
          var buffer = new byte[BufferSize];
          int read;
          // Reads 4096-byte chunks until Read returns 0, so the whole file is hashed without
          // loading it at once.
          while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
            crc.Add(buffer, 0, read);
        }

        result = parsedCrc == crc.Value;
      }
      catch (Exception e)
      {
        _logger.Fatal(string.Format("Failed to calculate crc32 remote resource [{0}]", fileName), e);
      }

      if (!result)
        _logger.Error(string.Format("Crc32 validation failed for remote resource [{0}]", fileName), (Exception)null);

      return result;
    }
  }
}
