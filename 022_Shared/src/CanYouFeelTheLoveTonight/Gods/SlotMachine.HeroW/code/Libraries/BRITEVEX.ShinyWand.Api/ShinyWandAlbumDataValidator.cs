/*
 * Accepts an album response only when the response and its config exist and the config has at
 * least one set. Every config set needs an id of at least 1 and a non-empty logo URL, and every
 * card needs an id of at least 1 and a non-empty type. The state sets must exist, with ids of at
 * least 1 and collected counts of at least 0. The && chain stops at the first failed check, so no
 * later check dereferences a null parent.
 */
using System.Linq;
using SYDENOR.Common.Validation;
using BRITEVEX.ShinyWand.Contracts;

namespace BRITEVEX.ShinyWand.Album
{
    public class ShinyWandAlbumDataValidator
    {
        public bool Validate(AlbumStateAndConfigResponse response)
        {
            if (
                response.CheckNotNull()
                && response.Config.CheckNotNull()
                && response.Config.Sets.CheckArrayNotEmpty()
                && response.Config.Sets.All(
                    set =>
                        set.SetId.CheckIntNotLess(1)
                        && set.LogoUrl.CheckStringNotEmpty()
                        && set.Cards.All(
                            card =>
                                card.CardId.CheckIntNotLess(1)
                                && card.Type.CheckStringNotEmpty()
                        )
                )
                && response.Sets.CheckNotNull()
                && response.Sets.All(
                    set =>
                        set.SetId.CheckIntNotLess(1)
                        && set.Collected.CheckIntNotLess(0)
                )
            )
            {
                return true;
            }
            return false;
        }
    }
}
