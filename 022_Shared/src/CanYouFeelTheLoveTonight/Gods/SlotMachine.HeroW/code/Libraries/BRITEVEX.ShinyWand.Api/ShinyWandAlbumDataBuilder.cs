/*
 * Maps an album state-and-config response into immutable models. The public Build validates once,
 * then walks config, sets and cards through private overloads chosen by argument type. Failed
 * validation returns the shared AlbumStateAndConfig.Empty, so the private overloads only ever
 * receive checked data.
 */
using System.Linq;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Contracts;

namespace BRITEVEX.ShinyWand.Album
{
    public class ShinyWandAlbumDataBuilder
    {
        private readonly ShinyWandAlbumDataValidator _validator;

        public ShinyWandAlbumDataBuilder(ShinyWandAlbumDataValidator validator)
        {
            _validator = validator;
        }

        /// <summary>
        /// Config and set states are built separately. Set state order follows the response and is
        /// not matched to config sets by id.
        /// </summary>
        public AlbumStateAndConfig Build(AlbumStateAndConfigResponse response)
        {
            if (!_validator.Validate(response))
            {
                return AlbumStateAndConfig.Empty;
            }

            return new AlbumStateAndConfig(
                Build(response.Config),
                response.Sets.Select(Build).ToArray()
            );
        }

        private AlbumConfig Build(AlbumConfigResponse albumConfig)
        {
            return new AlbumConfig(
                albumConfig.AlbumId,
                albumConfig.Sets.Select(Build).ToArray()
            );
        }

        private SetConfig Build(AlbumSetConfig setConfig)
        {
            return new SetConfig(
                setConfig.SetId,
                setConfig.LogoUrl,
                setConfig.BackgroundUrl,
                setConfig.Cards.Select(Build).ToArray()
            );
        }

        private CardConfig Build(AlbumCardConfig cardConfig)
        {
            return new CardConfig(
                cardConfig.CardId,
                cardConfig.Type,
                cardConfig.Stars
            );
        }

        private AlbumSet Build(AlbumSetState setState)
        {
            return new AlbumSet(
                setState.SetId,
                setState.Collected
            );
        }
    }
}
