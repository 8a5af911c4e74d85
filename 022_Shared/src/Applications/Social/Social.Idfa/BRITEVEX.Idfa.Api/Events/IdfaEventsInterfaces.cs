/*
 * Parameter bag for showing the IDFA prompt: a stop token, a view context and two behaviour flags.
 */
using System.Threading;
using SYDENOR.Common.UI;

namespace BRITEVEX.Idfa.API.Events
{
    public class ShowIdfaCommandParams
    {
        public CancellationToken StopToken;
        public IViewContext ViewContext;
        public bool WithRelogin;
        public bool SkipCustomIdfaPopup;
    }
}
