/*
 * Contract for a personal offer banner view. SetData feeds it a payment page model, the body
 * expands or shrinks its benefits, and SetTimerText shows a TimeSpan.
 */
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using System;

namespace BRITEVEX.Shared.InApp.Views.ArenaBanner
{
    public interface IPersonalOfferBannerView
    {
        void SetData(PaymentPageTemplate.API.Model.PaymentPageTemplateModel paymentPage);

        void Body_ExpandBenefits();
        void Body_ShrinkBenefits();

        RasterizerNode KeyBenefitsContainer { get; }
        ButtonNode BtnExpandArrow { get; }
        ContainerNode ExtraBenefitsContainer { get; }
        void SetTimerText(TimeSpan timeSpan);
    }
}
