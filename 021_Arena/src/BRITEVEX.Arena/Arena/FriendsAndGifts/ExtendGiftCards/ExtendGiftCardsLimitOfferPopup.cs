/*
 * Drives a popup scene with one action button that shows a price and a separate amount text.
 * Callers fill the texts with SetDeltaAmount and SetPrice, subscribe to OnClick, and may push
 * named state events to either button. InitializeComponents finds the nodes by id, and
 * OnInitialize wires handlers onto them. Those lookups must therefore have run before
 * OnInitialize, or the subscriptions hit null fields.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts
{
  [SceneResource("Gems/Popups/GiftCards/sceneGemsPaymentGiftCardsPopup@.object", ScreenConstructor.FullTouchscreen, SceneVersion.Smallest)]
  public class ExtendGiftCardsLimitOfferPopup : PopupV3<Unit>
  {
    /// <summary>
    /// Starts with an empty handler, so the button lambda can invoke it without a null check when
    /// nobody has subscribed.
    /// </summary>
    public event Action OnClick = () => { };

    public ButtonNode _btn;
    public ButtonNode _closeBtn;
    public MultilineBitmapTextNode _giftsAmount;
    public MultilineBitmapTextNode _priceTxt;

    public ExtendGiftCardsLimitOfferPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
    {
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      HandleCloseButton(_closeBtn);
      _btn.Clicked += () => { OnClick(); };
    }

    public void SetDeltaAmount(int amount)
    {
      _giftsAmount.TextRenderer.Text = amount.ToString();
    }

    public void SetPrice(double price)
    {
      // double.ToString follows the current culture, so 4.99 may appear as "4.99" or "4,99"; no
      // currency sign or fixed number of decimals is added.
      _priceTxt.TextRenderer.Text = price.ToString();
    }

    public void Btn_NoSoundHover()
    {
      _btn.PostStateMachineEvent("noSoundHover");
    }
    public void Btn_YesSoundHover()
    {
      _btn.PostStateMachineEvent("yesSoundHover");
    }
    public void Btn_Up()
    {
      _btn.PostStateMachineEvent("up");
    }
    public void Btn_Dis()
    {
      _btn.PostStateMachineEvent("dis");
    }
    public void CloseBtn_NoSoundHover()
    {
      _closeBtn.PostStateMachineEvent("noSoundHover");
    }
    public void CloseBtn_YesSoundHover()
    {
      _closeBtn.PostStateMachineEvent("yesSoundHover");
    }
    public void CloseBtn_Up()
    {
      _closeBtn.PostStateMachineEvent("up");
    }


    protected override void InitializeComponents()
    {
      _btn = _sceneObject.FindById<ButtonNode>("btn");
      _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
      _giftsAmount = _sceneObject.FindById<MultilineBitmapTextNode>("giftsAmount");
      // Looked up under _btn rather than the scene root, so _btn has to be found first.
      _priceTxt = _btn.FindById<MultilineBitmapTextNode>("priceTxt");

      base.InitializeComponents();
    }
  }
}
