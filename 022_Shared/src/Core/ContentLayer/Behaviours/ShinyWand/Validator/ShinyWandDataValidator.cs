/*
 * Checks wand DTOs and the albums model through overloads of Validate. The albums DTO check reuses
 * the base user-state check, requires a non-null albums array, and applies the single-album check
 * to every entry. An empty albums array passes, and status and rewards are not examined. The model
 * overload only rejects the shared Empty instance by reference.
 */
using System.Linq;
using SYDENOR.Common.Validation;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;

namespace BRITEVEX.ShinyWand.Api.Validator
{
    public class ShinyWandDataValidator : IShinyWandDataValidator
    {
        public bool Validate(ShinyWandAlbumsInfoModel model)
        {
            return model != ShinyWandAlbumsInfoModel.Empty;
        }

        /// <summary>
        /// Amount and ttl may be zero but not negative.
        /// </summary>
        public bool Validate(ShinyWandUserStateDto dto)
        {
            return ValidationRules.CheckNotNull(dto) &&
                   ValidationRules.CheckIntNotLess(dto.amount, 0) &&
                   ValidationRules.CheckLongNotLess(dto.ttl, 0);
        }

        public bool Validate(ShinyWandAlbumsInfoDto dto)
        {
            return Validate((ShinyWandUserStateDto)dto) &&
                   ValidationRules.CheckNotNull(dto.albums) && 
                   dto.albums.All(Validate);
        }
        
        /// <summary>
        /// Each album needs an id of at least 1 and non-null card and set arrays whose ids are all
        /// at least 1; empty arrays pass.
        /// </summary>
        public bool Validate(ShinyWandAlbumInfoDto dto)
        {
            return ValidationRules.CheckNotNull(dto) &&
                   ValidationRules.CheckIntNotLess(dto.albumId, 1) &&
                   ValidationRules.CheckNotNull(dto.cardIds) &&
                   dto.cardIds.All(id => ValidationRules.CheckIntNotLess(id, 1)) &&
                   ValidationRules.CheckNotNull(dto.setIds) &&
                   dto.setIds.All(id => ValidationRules.CheckIntNotLess(id, 1));
        }

        /// <summary>
        /// Looser than the albums check: a null albums array passes, and setIds are not checked
        /// here.
        /// </summary>
        public bool Validate(ShinyWandExpiredDto dto)
        {
            var baseResult = Validate((ShinyWandUserStateDto) dto);
            if (!baseResult)
            {
                return false;
            }

            var result = true;
            if (dto.albums != null)
            {
                result = dto.albums.All(album =>
                    ValidationRules.CheckIntNotLess(album.albumId, 1) &&
                    ValidationRules.CheckNotNull(album.cardIds) &&
                    album.cardIds.All(id => ValidationRules.CheckIntNotLess(id, 1)));
            }

            return result;
        }
    }
}
