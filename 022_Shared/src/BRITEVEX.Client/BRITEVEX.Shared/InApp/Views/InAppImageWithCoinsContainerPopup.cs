/*
 * Extends the image popup with a coins item placed on the background. The extra SetData overload
 * stores the item and amount before calling the base SetData. That way they are set when the load
 * handler runs CreateAndAddAdditionalItems, which places the coins view before the ribbon and
 * strip are added.
 */
using System;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.View;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.View;
using System.IO;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.InApp.Views
{
    public class InAppImageWithCoinsContainerPopup : InAppImagePopup
    {
        private double _coinsAmount;
        private IInAppCoinsContainerItem _coinsContainerItem;

        public InAppImageWithCoinsContainerPopup(
            Game game,
            IUIFactory uiFactory,
            WebImageLoader webImageLoader,
            bool isCloseOnTap)
            : base(game, uiFactory, webImageLoader, isCloseOnTap)
        {
        }

        public Task<bool> SetData(IInAppCoinsContainerItem coinsContainerItem,
            double coinsAmount, Stream stream, UserMessageModel message = null)
        {
            _coinsContainerItem = coinsContainerItem;
            _coinsAmount = coinsAmount;
            return SetData(stream, message);
        }

        protected override async Task CreateAndAddAdditionalItems()
        {
            // Runs from the base load handler, so the item must have come through this class's
            // SetData; through the plain SetData it is still null here.
            _coinsContainerItem.SetCoinsAmount(_coinsAmount);
            SetCoinsContainerItemPosition();
            BackgroundImage.AddChild(_coinsContainerItem.View);
            await base.CreateAndAddAdditionalItems();
        }

        private void SetCoinsContainerItemPosition()
        {
            // Centred horizontally with its middle at 60% of the height: a 600x400 background and
            // a 200x50 item give x = 300 - 100 = 200 and y = 240 - 25 = 215.
            _coinsContainerItem.View.TransformModel.Position = new Vector2D(
                BackgroundImage.BoundingRect.Width / 2 - _coinsContainerItem.View.BoundingRect.Width / 2,
                (int)(BackgroundImage.BoundingRect.Height * 0.6) - _coinsContainerItem.View.BoundingRect.Height / 2);
        }
    }
}
