/*
 * Loads a dynamic font type asynchronously, reporting a bool, and applies it to one text renderer
 * node or to many.
 */
using Evtero.Scene.V3;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.DynamicFont.API
{
    /// <summary>
    /// NotoSansRegular is 0, so default(DynamicFontType) is NotoSansRegular.
    /// </summary>
    public enum DynamicFontType
    {
        NotoSansRegular,
        NotoSansBold
    }
    public interface IDynamicFontBuilder
    {
        Task<bool> Load(DynamicFontType fontType, CancellationToken token);
        void Build(AbstractTextRendererNode textNode, DynamicFontType fontType);
        void BuildMany(AbstractTextRendererNode[] textNodes, DynamicFontType fontType);
    }
}
