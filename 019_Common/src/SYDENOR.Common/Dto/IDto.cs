/*
 * Marker interface; it declares no members.
 */
namespace SYDENOR.Common.Dto
{
    public interface IDto
    {
    }
}
