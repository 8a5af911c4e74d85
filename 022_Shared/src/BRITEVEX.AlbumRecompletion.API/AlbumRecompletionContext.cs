/*
 * Immutable context for album recompletion, holding the view context and the trigger that started
 * it. Both are set once, in the constructor.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.AlbumRecompletion.API
{
    public class AlbumRecompletionContext : IAlbumRecompletionContext
    {
        public IViewContext ViewContext { get; }
        public AlbumRecompletionSourceTrigger SourceTrigger { get; }

        public AlbumRecompletionContext(IViewContext viewContext, AlbumRecompletionSourceTrigger sourceTrigger)
        {
            ViewContext = viewContext;
            SourceTrigger = sourceTrigger;
        }
    }
}
