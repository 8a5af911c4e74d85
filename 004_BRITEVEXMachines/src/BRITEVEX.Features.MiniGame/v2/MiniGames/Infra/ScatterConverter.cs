/*
 * Base for converters that turn a spin-win response into a DtoBase-derived DTO; subclasses
 * implement Convert.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.MiniGames.Infra
{
    public abstract class ScatterConverter<TDto>  : IConverter<SpinMiniGameWinResponse, TDto> where TDto : DtoBase
    {
        public abstract TDto Convert(SpinMiniGameWinResponse response);
    }
}
