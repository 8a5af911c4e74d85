/*
 * Checks one model type and four DTO types, each through its own Validate overload that returns a
 * bool. The overload is chosen by the argument's static type.
 */
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;

namespace BRITEVEX.ShinyWand.Api.Validator
{
    public interface IShinyWandDataValidator
    {
        bool Validate(ShinyWandAlbumsInfoModel model);
        bool Validate(ShinyWandUserStateDto dto);
        bool Validate(ShinyWandAlbumsInfoDto dto);
        bool Validate(ShinyWandAlbumInfoDto dto);
        bool Validate(ShinyWandExpiredDto dto);
    }
}
