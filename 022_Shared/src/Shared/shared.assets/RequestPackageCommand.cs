/*
 * Ensures a remote asset package is available locally, optionally behind a loading overlay.
 * Execute does nothing when server downloads are off or a content manager for the id already
 * exists. Otherwise it looks up the package settings, sends a request event, asks the remote
 * assets manager to download or prioritize the package, and awaits a RequestPackageHandler's
 * result under a timeout and stop token. Failures are logged and kept in LastError. The nested
 * Builder takes the package id directly or resolves it from a resource type, and can show an
 * overlay for the length of the call.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventStreaming;
using RemoteResources;
using SYDENOR.Common;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Assets
{
  public class RequestPackageCommand : CommandBase
  {
    private const int DefaultTimeout = 5; // sec.
    private static readonly Logger Log = LogManager.Default.GetLogger("RequestPackageCommand");
    private readonly ResourceManager _resourceManager;
    private readonly RemoteAssetsEventAggregator _eventAggregator;

    private readonly IRemoteResourceSettings<string, RemoteAssetsPackage> _remoteAssetSettings;
    private readonly IRemoteResourceManager<string, RemoteAssetsPackage> _remoteAssetsManager;
    private readonly RemoteResourceDownloadQueue<string, RemoteAssetsPackage> _downloadQueue;
    private readonly IOverlayFactory _overlayFactory;
    private readonly IEventStreaming _stream;
    /// <summary>
    /// Reset at the start of every Execute and set only when a request ends unsuccessfully without
    /// the stop token being cancelled; a missing package throws instead of being stored here.
    /// </summary>
    private Exception _lastError;

    public RequestPackageCommand(ResourceManager resourceManager, IRemoteResourceManager<string, RemoteAssetsPackage> remoteAssetsManager, IRemoteResourceSettings<string, RemoteAssetsPackage> remoteAssetSettings, RemoteResourceDownloadQueue<string, RemoteAssetsPackage> downloadQueue, IEventStreaming stream, IOverlayFactory overlayFactory, RemoteAssetsEventAggregator eventAggregator)
    {
      _resourceManager = resourceManager;
      _remoteAssetsManager = remoteAssetsManager;
      _remoteAssetSettings = remoteAssetSettings;
      _downloadQueue = downloadQueue;
      _stream = stream;
      _overlayFactory = overlayFactory;
      _eventAggregator = eventAggregator;
    }

    /// <summary>
    /// Возвращает ошибку возникшую при последнем выполнении
    /// </summary>
    public Exception LastError
    {
      get { return _lastError; }
    }

    /// <summary>
    /// Начинает состовление запроса
    /// </summary>
    /// <typeparam name="TResource">Ресурс, чей спрайтовый пакет необходим</typeparam>
    public Builder<TResource> For<TResource>()
    {
      return new Builder<TResource>(this);
    }

    public Builder<string> For(string packageId)
    {
      return new Builder<string>(this, packageId);
    }

    public Task<bool> Execute(CancellationToken stopToken, string packageId)
    {
      return Execute(stopToken, packageId, TimeSpan.FromSeconds(DefaultTimeout));
    }

    /// <summary>
    /// Returns true when nothing needs downloading, false on a zero timeout, on cancellation or on
    /// a failed request, and otherwise the handler's result.
    /// </summary>
    public async Task<bool> Execute(CancellationToken stopToken, string packageId, TimeSpan timeout)
    {
      _lastError = null;

      if (!Applicable(packageId))
        return true;

      RemoteAssetsPackage package = ResolvePackage(packageId);
      Task<bool> requestTask = TryDownload(stopToken, package, timeout);
      // With a zero timeout the request is started but not awaited, so the call returns false at
      // once while TryDownload carries on by itself and may still set LastError later.
      if (timeout == TimeSpan.Zero)
      {
        return false;
      }
      return await requestTask;

    }

    private bool Applicable(string packageId)
    {
      if (!_resourceManager.DownloadFromServer)
        return false;

      if (_resourceManager.ContentManagerExists(packageId))
      {
        Log.Info(LogCategory.Application,
          string.Format("Content manager for package [{0}] exists, no actions needed", packageId));
        return false;
      }

      return true;
    }

    /// <summary>
    /// Takes the first settings entry for the id; an unknown id throws ResourceException, which
    /// Execute does not catch.
    /// </summary>
    private RemoteAssetsPackage ResolvePackage(string packageId)
    {
      // Ассет должен содержать только 1 пакет целевого ресурса с конкретным id
      var package = _remoteAssetSettings.Get(packageId).FirstOrDefault();
      if (package == null)
      {
        string err = string.Format("Requested package [{0}] does not exists!", packageId);
        Log.Error(err);
        throw new ResourceException(err);
      }
      return package;
    }

    private async Task<bool> TryDownload(CancellationToken stopToken, RemoteAssetsPackage package, TimeSpan timeout)
    {
      string packageId = package.BundleId;
      string version = package.Version;
      string url = package.Url;
      Log.Info(string.Format("Requesting package [{0}]...", packageId));
      _stream.SendEvent(new PackageRequestedEvent(packageId, version, url));

      var handleResult = await RequestRemoteAssets( stopToken, timeout, packageId, version, url);
      // Cancellation is checked after the await, so a stopped request returns false without being
      // logged or recorded in LastError.
      if (stopToken.IsCancellationRequested)
        return false;
      if (handleResult.IsSuccess)
        Log.Info(string.Format("Package [{0}] request complete", packageId));
      else
      {
        _lastError = handleResult.Error;
        Log.Error(string.Format("Package [{0}] request failed", packageId), handleResult.Error);
      }

      return handleResult.IsSuccess;
    }

    private async Task<DownloadResult> RequestRemoteAssets(
      CancellationToken stopToken, TimeSpan timeout,string packageId, string version, string url)
    {
      var result = new DownloadResult();
      // The handler is created before DownloadOrPrioritize is called and is disposed once the
      // await finishes, whatever its outcome.
      using(var handler = new RequestPackageHandler(packageId, _downloadQueue, _eventAggregator))
      {
        _remoteAssetsManager.DownloadOrPrioritize(packageId, true);
        try
        {
          // вообще обязательно должен быть таймаут, иначе нельзя будет прервать, но мало ли
          result.IsSuccess = await handler.Result.WithTimeout(timeout, stopToken);
        }
        catch (TimeoutException e)
        {
          // Only a timeout sends PackageTimeoutEvent; cancellation and RemoteResourceException
          // just record the error, and any other exception type propagates out of Execute.
          result.Error = e;
          _stream.SendEvent(new PackageTimeoutEvent( packageId, version, url));
        }
        catch (OperationCanceledException e)
        {
          result.IsCanceled = true;
          result.Error = e;
        }
        catch (RemoteResourceException e)
        {
          result.Error = e;
        }
      }
      return result;
    }

    public class Builder<TResource>
    {
      private readonly RequestPackageCommand _command;
      private readonly string _packageId;

      /// <summary>
      /// The package id is whatever SceneFactory.ResolveContentManager returns for the resource
      /// type.
      /// </summary>
      public Builder(RequestPackageCommand command)
        : this(command, SceneFactory.ResolveContentManager(typeof(TResource)))
      {

      }

      public Builder(RequestPackageCommand command, string packageId)
      {
        _command = command;
        _packageId = packageId;
      }

      /// <summary>
      /// The overlay is shown only when a view context is given and stays until the awaited command
      /// completes; this overload always uses the five-second default timeout.
      /// </summary>
      public async Task<bool> Execute(CancellationToken stopToken, IViewContext viewContext = null)
      {
        using (Using
          .Conditional(viewContext != null,
            () => _command._overlayFactory.Show(viewContext)))
          return await _command.Execute(stopToken, _packageId, TimeSpan.FromSeconds(DefaultTimeout));
      }

      public async Task<bool> Execute(CancellationToken stopToken, TimeSpan timeout, IViewContext viewContext = null)
      {
        using (Using
          .Conditional(viewContext != null,
            () => _command._overlayFactory.Show(viewContext)))
          return await _command.Execute(stopToken, _packageId, timeout);
      }
    }
  }
}
