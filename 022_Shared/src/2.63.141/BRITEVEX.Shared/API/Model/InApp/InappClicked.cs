/*
 * Request body reporting an in-app click, wrapping the call-to-action id and the action id.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Shared.API.Model.InApp
{
    public class ActionData : IDto
    {
        public long ctaId;
        public long actionId;
    }

    public class InappClickedRequest : IDto
    {
        public ActionData dynamicInAppData;
    }
}
