/*
 * Anything that exposes a game response DTO.
 */
namespace BRITEVEX.GameNRE.Model
{
    public interface IGameResponse
    {
        GameResponseDto GameResponseDto { get; }
    }
}
