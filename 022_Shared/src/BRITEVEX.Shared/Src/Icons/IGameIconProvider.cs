/*
 * Supplies game icon sprites, preferring icons bundled with the local content and falling back to
 * a wrapped provider. At construction it reads a table mapping game ids to icon versions from the
 * content manager. A local icon is used only when its stored version equals the game's wanted
 * version, or when the inner provider reports the game as non-strict. When the inner provider's
 * async load yields null, the game is marked non-strict and the local icon is taken regardless of
 * version. Each local hit calls Invalidate on the inner provider for that game id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Utils;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using XLog;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;
namespace BRITEVEX.Shared.Icons
{
    public class GameIconProviderWithLocalIcons : IGameIconProvider
    {
        static readonly Logger Log = LogManager.Default.GetLogger("GameIconProviderWithLocalIcons");

        private readonly GameIconProvider _innerProvider;
        private readonly OwnedResource<IHierarchicContentManager> _contentManagerResource;
        private readonly SYDENOR.Common.Utils.ConcurrentDictionary<int, Version> _storedGameIconVersions;

        public GameIconProviderWithLocalIcons(GameIconProvider innerProvider, OwnedResource<IHierarchicContentManager> contentManager)
        {
            _innerProvider = innerProvider;
            _contentManagerResource = contentManager;

            _storedGameIconVersions = LoadIconVersionData();
        }

        /// <summary>
        /// Parses icon.versions line by line as id=version; for example, "42=1.2.0" gives key 42
        /// with Version 1.2.0. TryAdd keeps the first entry for a repeated id. A blank line, or one
        /// without '=', throws from int.Parse or parts[1], and that exception leaves the
        /// constructor.
        /// </summary>
        private SYDENOR.Common.Utils.ConcurrentDictionary<int, Version> LoadIconVersionData()
        {
            SYDENOR.Common.Utils.ConcurrentDictionary<int, Version> result = new SYDENOR.Common.Utils.ConcurrentDictionary<int, Version>();
            using (var reader = new System.IO.StreamReader(_contentManagerResource.Resource.OpenStream("icon.versions")))
            {
                while (!reader.EndOfStream)
                {
                    var parts = reader.ReadLine().Split(new []{'='});
                    result.TryAdd(int.Parse(parts[0]), Version.Parse(parts[1]));
                }
            }
            return result;
        }

        /// <summary>
        /// This is the synchronous lookup: version-checked local assets first, then the inner
        /// provider's own TryGet.
        /// </summary>
        public bool TryGet(GameModel gameModel, out SpriteFrameSheet icon)
        {
            return TryGetFromLocal(gameModel, out icon) || 
                _innerProvider.TryGet(gameModel, out icon);
        }

        public async Task<SpriteFrameSheet> Get(GameModel gameModel, CancellationToken token = default(CancellationToken))
        {
            if (TryGet(gameModel, out SpriteFrameSheet sprite))
            {
                return sprite;
            }

            sprite = await _innerProvider.Get(gameModel, token);
            // A null from the inner provider triggers the version-agnostic local fallback; if no
            // local .spr exists either, null is returned.
            if (sprite == null)
            {
                // Once the game is marked, CanGetIconLocally also accepts a mismatched stored
                // version for it on later calls, for as long as IsGameNonStrict reports it.
                _innerProvider.MarkGameAsNonStrict(gameModel);
                TryGetFromLocal(gameModel, out sprite, false);
                Log.Warn(LogCategory.Application, $"Couldn't load icon {gameModel.GameIconUrl} from web. Taking old local verision");
            }
            return sprite;
        }

        /// <summary>
        /// Loads "{GameId}.spr", so game 42 reads 42.spr. With isVersionStrict false the version
        /// table is skipped entirely, so even a game missing from icon.versions can use a bundled
        /// sprite.
        /// </summary>
        private bool TryGetFromLocal(GameModel gameModel, out SpriteFrameSheet icon, bool isVersionStrict = true)
        {
            if (!isVersionStrict || CanGetIconLocally(gameModel))
            {                
                icon = _contentManagerResource.Resource.Load<SpriteFrameSheet>($"{gameModel.GameId}.spr");
                if (icon != null)
                {
                    int gameId = gameModel.GameId;
                    Log.Warn(LogCategory.UiEngine | LogCategory.Dispose, $"Found game icon [{gameId}] in local assets, invalidating cache...");
                    _innerProvider.Invalidate(gameId);
                    return true;
                }
            }
            icon = null;
            return false;
        }    

        private bool CanGetIconLocally(GameModel game)
        {
            if (_storedGameIconVersions == null)
            {
                Log.Trace(LogCategory.Application,  "Machine Icons texture is not loaded.");
                return false;
            }

            // A game absent from the table falls through to the warning with localVer null, which
            // prints as empty in the message.
            if(_storedGameIconVersions.TryGetValue(game.GameId, out Version localVer))
            {
                // Icon version is valid or game info can be not loaded
                if (VersionComparer.Compare(game.GameIconVer, localVer) == 0 || _innerProvider.IsGameNonStrict(game))
                {
                    return true;
                }
            }
            Log.Warn(LogCategory.Application, $"Icon for gameModel {game.GameId} [{game.Name}] can't be loaded locally. Desired ver: {game.GameIconVer}. Local ver {localVer}");
            return false;
        }
        /// <summary>
        /// Only the owned content manager is released here; the inner provider is not disposed.
        /// </summary>
        public void Dispose()
        {
            _contentManagerResource.Dispose();
        }
    }
}
