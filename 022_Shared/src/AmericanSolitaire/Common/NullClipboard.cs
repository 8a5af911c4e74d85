/*
 * A clipboard that discards every text it is given.
 */
namespace BRITEVEX.Shared.Common
{
    public class NullClipboard : IClipboard
    {
        public void SetText(string text)
        {
        }
    }
}
