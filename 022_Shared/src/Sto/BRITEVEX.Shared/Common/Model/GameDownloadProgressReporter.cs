/*
 * Keeps the progress fields of game models in the current games repository in step with two
 * download reporters: one keyed by integer resource id, one keyed by asset package name. It hooks
 * GamesUpdated at construction and refreshes each new repository through UpdateGames. Package
 * events are mapped to resource ids and forwarded to the remote game assets progress reporter.
 * Dispose removes all five handlers.
 */
using System;
using RemoteResources;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Shared.Common.Model {
    public class GameDownloadProgressReporter : IDisposable {
        private readonly GameSession _gameSession;
        private readonly ProgressReporter<int> _progressReporter;
        private readonly ProgressReporter<string> _progressAssetsReporter;
        private readonly RemoteGameAssetsProgressReporter _remoteGameAssetsProgressReporter;
        private readonly RemoteGameAssetsManager _remoteGameAssetsManager;
        private readonly RemoteResourceManager<int, RemoteResource> _remoteResourceManager;

        private IGamesRepository _gamesRepository;

        public GameDownloadProgressReporter(GameSession gameSession, ProgressReporter<int> progressReporter, ProgressReporter<string> progressAssetsReporter, RemoteGameAssetsProgressReporter remoteGameAssetsProgressReporter, RemoteResourceManager<int, RemoteResource> remoteResourceManager, RemoteGameAssetsManager remoteGameAssetsManager) {
            _gameSession = gameSession;
            _progressReporter = progressReporter;
            _progressAssetsReporter = progressAssetsReporter;
            _remoteGameAssetsProgressReporter = remoteGameAssetsProgressReporter;
            _remoteResourceManager = remoteResourceManager;
            _remoteGameAssetsManager = remoteGameAssetsManager;
            _gameSession.GamesUpdated += Initialize;
        }

        /// <summary>
        /// Passing the current repository again does nothing, so a null repository that arrives
        /// before the first real one is ignored. Reporter events are hooked only on the first
        /// switch from null, so later repositories reuse the same handlers without subscribing
        /// twice.
        /// </summary>
        public void Initialize(IGamesRepository games) {
            if (games == _gamesRepository) {
                return;
            }

            if (_gamesRepository == null) {
                _progressReporter.ProgressChanged += OnProgressReporterProgressChanged;
                _progressReporter.ProgressStateChanged += OnProgressReporterProgressStateChanged;
                _progressAssetsReporter.ProgressChanged += OnProgressAssetsReporterProgressChanged;
                _progressAssetsReporter.ProgressStateChanged += OnProgressAssetsReporterProgressStateChanged;
            }
            _gamesRepository = games;
            UpdateGames();
        }

        /// <summary>
        /// A first pass copies both progress sources into every model. A second pass calls
        /// InitDownloadedAssets for each model flagged IsDbV3 or IsV3. A repository must already be
        /// set, so this runs only after Initialize.
        /// </summary>
        public void UpdateGames() {
            var models = _gamesRepository.All;
            foreach (var model in models) {
                model.ProgressV3 = _remoteGameAssetsProgressReporter.GetProgress(model.ResourceId);
                var progress = _progressReporter.GetState(model.ResourceId);
                model.ProgressState = progress.ProgressState;
                model.Progress = progress.Value;
            }
            foreach (var model in models) {
                if (model.IsDbV3 || model.IsV3) {
                    _remoteGameAssetsManager.InitDownloadedAssets(model.ResourceId, false);
                }
            }
        }

        /// <summary>
        /// One state change can cover several resource ids, and each id can map to several models.
        /// Progress is re-read only while Downloading; other states update ProgressState alone and
        /// keep the last progress value.
        /// </summary>
        private void OnProgressReporterProgressStateChanged(int[] ids, ProgressState progressState) {
            foreach (var resourceId in ids) {
                var models = _gamesRepository.GetAllByResourceId(resourceId);
                foreach (var model in models) {
                    if (progressState == ProgressState.Downloading) {
                        model.Progress = _progressReporter.GetState(resourceId).Value;
                    }
                    model.ProgressState = progressState;
                }
            }
        }

        /// <summary>
        /// Package names that map to an id of 0 or less are skipped. The download progress is
        /// always forwarded, but the state only for Downloading, Paused, or Ready at exactly 1f. A
        /// Ready report at, say, 0.8f leaves the earlier state in place.
        /// </summary>
        private void OnProgressAssetsReporterProgressStateChanged(string[] ids, ProgressState progressState) {
            foreach (var resourceId in ids) {
                int id = _remoteGameAssetsManager.GetResourceIdByPackage(resourceId);
                if (id > 0) {
                    float progress = _remoteGameAssetsManager.GetDownloadProgress(id);
                    _remoteGameAssetsProgressReporter.SetProgress(id, progress);

                    if (progressState == ProgressState.Downloading || progressState == ProgressState.Paused || (progressState == ProgressState.Ready && progress.Equals(1f))) {
                        _remoteGameAssetsProgressReporter.SetProgressState(id, progressState);
                    }

                    var models = _gamesRepository.GetAllByResourceId(id);
                    foreach (var model in models) {
                        // A size of 0 means not yet known. It is looked up once by resource id and
                        // version and then kept.
                        if (model.MachineSize == 0) {
                            model.MachineSize = _remoteGameAssetsManager.GetSize(model.ResourceId, model.ResourceVersion);
                        }
                    }
                }
            }
        }

        private void OnProgressReporterProgressChanged(int id, float progress) {
            var models = _gamesRepository.GetAllByResourceId(id);
            foreach (var model in models) {
                model.Progress = progress;
                if (model.MachineSize == 0) {
                    // The same lazy size fill, but sized through the remote resource manager by
                    // resource id alone.
                    model.MachineSize = _remoteResourceManager.GetSize(model.ResourceId);
                }
            }
        }

        private void OnProgressAssetsReporterProgressChanged(string id, float progress) {
            int resourceId = _remoteGameAssetsManager.GetResourceIdByPackage(id);
            if (resourceId > 0) {
                // The incoming progress argument is not used; the manager's own figure for the
                // whole resource is forwarded instead.
                float v3Progress = _remoteGameAssetsManager.GetDownloadProgress(resourceId);
                _remoteGameAssetsProgressReporter.SetProgress(resourceId, v3Progress);
            }
        }

        public void Dispose() {
            _progressReporter.ProgressChanged -= OnProgressReporterProgressChanged;
            _progressReporter.ProgressStateChanged -= OnProgressReporterProgressStateChanged;
            _progressAssetsReporter.ProgressChanged -= OnProgressAssetsReporterProgressChanged;
            _progressAssetsReporter.ProgressStateChanged -= OnProgressAssetsReporterProgressStateChanged;
            _gameSession.GamesUpdated -= Initialize;
        }
    }
}
