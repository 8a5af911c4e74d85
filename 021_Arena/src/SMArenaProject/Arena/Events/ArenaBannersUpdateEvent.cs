/*
 * Event that carries a list of arena banners and the update action that applies to them. The
 * constructor sets both, and they are exposed as readonly fields.
 */
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Arena.Arena.Events
{
    public class ArenaBannersUpdateEvent : IEvent
    {
        public readonly List<ArenaBannerModel> Banners;
        public readonly ArenaBannersUpdateAction UpdateAction;

        public ArenaBannersUpdateEvent(List<ArenaBannerModel> banners, ArenaBannersUpdateAction action)
        {
            Banners = banners;
            UpdateAction = action;
        }
    }
}
