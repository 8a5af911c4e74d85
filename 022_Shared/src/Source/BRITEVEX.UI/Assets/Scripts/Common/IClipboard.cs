/*
 * Clipboard contract with one call that sets its text from a string.
 */
namespace BRITEVEX.Shared.Common
{
    public interface IClipboard
    {
        void SetText(string text);
    }
}
