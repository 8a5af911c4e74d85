/*
 * Drives a popup scene for a cocktail bonus minigame, where the code only posts named events to
 * node state machines, sets a coin text, attaches shaker nodes and raises plain events for its
 * subscribers. InitializeComponents looks up every named node and stores it in a public field,
 * walking from the scene root down to nested children. OnInitialize then hooks the collect button
 * and the finish popup's "ShowFadeIn" state, so it relies on those fields already being set.
 * Callers drive the scene through the wrapper methods, and the scene reports back through the four
 * events. Dispose undoes the button hook and raises Disposing.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Utils;
using Evtero.Scene.V3.Primitives;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Bindings;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.Presenters.Presenter;
using SYDENOR.Common.UI.Behaviors;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Shared.DrinksOnUs.Views.Old
{
	/// <summary>
	/// The attribute ties this class to its scene asset, so every id looked up in
	/// InitializeComponents must exist in that asset's node tree.
	/// </summary>
	[SceneResource("CocktailBonusMinigame/scene@.object", ScreenConstructor.SharedCM, ContentSystem.Scenes.SceneVersion.V3)]
	public class DrinksOnUsSceneOld : PopupV3<Unit>, IDrinkOnUsView, IBalanceIndication
	{
		public DrinksOnUsSceneOld(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
		{
			
		}

		/// <summary>
		/// Returns the same node as _shareCheckbox, so it is null until InitializeComponents has
		/// run.
		/// </summary>
		public Evtero.Scene.V3.Widgets.CheckBoxNode ShareCheckBoxNode
		{
			get { return _shareCheckbox; }
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			((AbstractAction) _finishPopup.StateMachine.FindStateById("ShowFadeIn").EnterAction).Beginning += () => OnFinishPopupFadeIn();
			// Subscribes through a private method rather than the event itself, so Dispose can
			// remove exactly this handler and later subscribers to OnCollectClicked are still
			// reached.
			_collectBtn.Clicked += OnCollectClickedInternal;
		}

		/// <inheritdoc />
		protected override void OnBackButton()
		{
			// The back button does nothing on its own here; it only raises OnBackButtonClicked,
			// and any closing is left to subscribers.
			OnBackButtonClicked();
		}

		public override bool IsBehaviorSupported<TSceneBehavior>()
		{
			// Rejects TrackLandscapeBehavior and every type it can be assigned to, including its
			// base types and interfaces; for example, TSceneBehavior of object gives
			// typeof(object).IsAssignableFrom(...) == true, so this returns false. Every unrelated
			// behavior type returns true.
			return !typeof(TSceneBehavior).IsAssignableFrom(typeof(TrackLandscapeBehavior));
		}


		private void OnCollectClickedInternal()
		{
			OnCollectClicked();
		}


		public void FadeOutAction()
		{
			// Same as AllContent_ShowPopupFadeOut, and exposed under a second name.
			AllContent_ShowPopupFadeOut();
		}

		public void MoneyAnim()
		{
			// Posts "on" to the money animation node; MoneyAnimation_Off is the matching way to
			// stop it.
			MoneyAnimation_On();
		}

		public void PlayCoinsSound()
		{
			// Posts "StopMusic" to the result-screen music node, the same event as
			// ResultScreenMusic_StopMusic.
			ResultScreenMusic_StopMusic();
		}

		public void DisableButtons()
		{
			// Only the collect button is disabled, and nothing in this class sets Disabled back to
			// false.
			_collectBtn.Disabled = true;
		}

		public void CloseWithResult()
		{
			// Closes the popup with Unit.Nothing, because this popup carries no result value.
			DoClose(Unit.Nothing);
		}

		public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
		{
			// Returns a configuration with default values, so the balance indication gets no
			// per-scene settings from here.
			return new BalanceIndicationConfiguration();
		}

		public void AddShaker(int index, ContainerNode shakerNode)
		{
			// The index is zero-based but the node ids start at 1, so index 0 maps to "Shaker1"
			// and index 2 to "Shaker3". The lookup runs on each call instead of using the
			// _shaker1.._shaker3 fields.
			var shakerContainerNode = _allContent.FindById<ContainerNode>("Shaker" + (index + 1));
			// An index with no matching container, such as -1 or 3, is ignored and the shaker node
			// is not attached.
			if (shakerContainerNode != null)
				shakerContainerNode.AddChild(shakerNode);
			
		}

		public void SetMultiplierText(int index, string text)
		{
			
		}

		public void PlayLucyAnimIdle()
		{
			
		}
		
		public void PlayLucyAnimAction()
		{
			
		}

		public void PlayShowPopupAnim()
		{
			AllContent_ShowPopup();
		}

		public void SetCoinsAmount(string text)
		{
			// The text is shown exactly as given, so any number formatting must be done by the
			// caller.
			_coinsTxt.TextRenderer.Text = text;
		}

		public void PlayMusicBigWin()
		{
			ResultScreenMusic_PlayMusicBigWin();
		}

		public void PlayMusicMediumWin()
		{
			ResultScreenMusic_PlayMusicMediumWin();
		}

		public void PlayMusicLowWin()
		{
			ResultScreenMusic_PlayMusicLowWin();
		}

		public void SetupWinCocktails(string type)
		{
			// One parameter event carrying the drink type is built once and sent to all four state
			// machines below. Each machine reacts by its own transitions, so the string must match
			// what those machines expect.
			var param = new ParamEvent<string>(type);
			_typeOfDrink.StateMachine.SendEvent(param);
			_drinkLeft.StateMachine.SendEvent(param);
			_drinkRight.StateMachine.SendEvent(param);
			_rightPanelModes.StateMachine.SendEvent(param);
		}

		protected override void Dispose(bool disposing)
		{
			// Removed whether or not disposing is true, so the button stops calling into this view
			// either way. The Disposing event is raised only on an explicit dispose.
			_collectBtn.Clicked -= OnCollectClickedInternal;
			if (disposing)
			{
				Disposing();
			}
			// Called last so that Disposing subscribers run while the base popup still holds its
			// nodes.
			base.Dispose(disposing);
		}

		public void AllContent_ShowIntro()
		{
			// These wrappers post literal event names, which must match the scene's state machine
			// exactly, including case.
			_allContent.PostStateMachineEvent(@"ShowIntro");
		}

		public void AllContent_ShowPopup()
		{
			_allContent.PostStateMachineEvent(@"ShowPopup");
		}

		public void AllContent_ShowPopupFadeOut()
		{
			_allContent.PostStateMachineEvent(@"ShowPopupFadeOut");
		}

		public void Headline_Show1()
		{
			_headline.PostStateMachineEvent(@"Show1");
		}

		public void Headline_Show2()
		{
			_headline.PostStateMachineEvent(@"Show2");
		}

		public void Bar_Phase1()
		{
			// Twelve separate bar events, phase1 to phase12, each with a lowercase name; callers
			// choose the phase by method, as no numeric overload exists.
			_bar.PostStateMachineEvent(@"phase1");
		}

		public void Bar_Phase2()
		{
			_bar.PostStateMachineEvent(@"phase2");
		}

		public void Bar_Phase3()
		{
			_bar.PostStateMachineEvent(@"phase3");
		}

		public void Bar_Phase4()
		{
			_bar.PostStateMachineEvent(@"phase4");
		}

		public void Bar_Phase5()
		{
			_bar.PostStateMachineEvent(@"phase5");
		}

		public void Bar_Phase6()
		{
			_bar.PostStateMachineEvent(@"phase6");
		}

		public void Bar_Phase7()
		{
			_bar.PostStateMachineEvent(@"phase7");
		}

		public void Bar_Phase8()
		{
			_bar.PostStateMachineEvent(@"phase8");
		}

		public void Bar_Phase9()
		{
			_bar.PostStateMachineEvent(@"phase9");
		}

		public void Bar_Phase10()
		{
			_bar.PostStateMachineEvent(@"phase10");
		}

		public void Bar_Phase11()
		{
			_bar.PostStateMachineEvent(@"phase11");
		}

		public void Bar_Phase12()
		{
			_bar.PostStateMachineEvent(@"phase12");
		}

		public void RightPanelModes_ShowDefault()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowDefault");
		}

		/// <summary>
		/// The names ending in "2" are separate events from the plain names further down, and the
		/// scene decides how they differ.
		/// </summary>
		public void RightPanelModes_ShowPinaColada2()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowPinaColada2");
		}

		public void RightPanelModes_ShowMargarita2()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowMargarita2");
		}

		public void RightPanelModes_ShowLongIsland2()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowLongIsland2");
		}

		public void RightPanelModes_ShowDaiquiri2()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowDaiquiri2");
		}

		public void RightPanelModes_ShowCubaLibre2()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowCubaLibre2");
		}

		public void RightPanelModes_ShowWhiteRussian2()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowWhiteRussian2");
		}

		public void RightPanelModes_ShowBloodyMary2()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowBloodyMary2");
		}

		public void RightPanelModes_ShowLongIsland()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowLongIsland");
		}

		public void RightPanelModes_ShowDaiquiri()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowDaiquiri");
		}

		public void RightPanelModes_ShowCubaLibre()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowCubaLibre");
		}

		public void RightPanelModes_ShowWhiteRussian()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowWhiteRussian");
		}

		public void RightPanelModes_ShowPinaColada()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowPinaColada");
		}

		public void RightPanelModes_ShowMargarita()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowMargarita");
		}

		public void RightPanelModes_ShowBloodyMary()
		{
			_rightPanelModes.PostStateMachineEvent(@"ShowBloodyMary");
		}

		public void DarkBackround_ShowElement()
		{
			// This node is found under _rightPanelModes, so its show and hide states apply inside
			// the prize menu panel.
			_darkBackround.PostStateMachineEvent(@"ShowElement");
		}

		public void DarkBackround_HideElement()
		{
			_darkBackround.PostStateMachineEvent(@"HideElement");
		}

		public void FinishPopup_ShowDefault()
		{
			_finishPopup.PostStateMachineEvent(@"ShowDefault");
		}

		public void FinishPopup_ShowFadeIn()
		{
			// Entering this state also raises OnFinishPopupFadeIn through the hook set in
			// OnInitialize.
			_finishPopup.PostStateMachineEvent(@"ShowFadeIn");
		}

		public void TypeOfDrink_ShowBloodyMary()
		{
			_typeOfDrink.PostStateMachineEvent(@"ShowBloodyMary");
		}

		public void TypeOfDrink_ShowWhiteRussian()
		{
			_typeOfDrink.PostStateMachineEvent(@"ShowWhiteRussian");
		}

		public void TypeOfDrink_ShowCubaLibre()
		{
			_typeOfDrink.PostStateMachineEvent(@"ShowCubaLibre");
		}

		public void TypeOfDrink_ShowDaiquiri()
		{
			_typeOfDrink.PostStateMachineEvent(@"ShowDaiquiri");
		}

		public void TypeOfDrink_ShowLongIsland()
		{
			_typeOfDrink.PostStateMachineEvent(@"ShowLongIsland");
		}

		public void TypeOfDrink_ShowMargarita()
		{
			_typeOfDrink.PostStateMachineEvent(@"ShowMargarita");
		}

		public void TypeOfDrink_ShowPinaColada()
		{
			_typeOfDrink.PostStateMachineEvent(@"ShowPinaColada");
		}

		public void ShareCheckbox_NoSoundHover()
		{
			// The checkbox and button events below use lowercase names, unlike the drink events.
			_shareCheckbox.PostStateMachineEvent(@"noSoundHover");
		}

		public void ShareCheckbox_YesSoundHover()
		{
			_shareCheckbox.PostStateMachineEvent(@"yesSoundHover");
		}

		public void ShareCheckbox_Up()
		{
			_shareCheckbox.PostStateMachineEvent(@"up");
		}

		public void CollectBtn_NoSoundHover()
		{
			_collectBtn.PostStateMachineEvent(@"noSoundHover");
		}

		public void CollectBtn_YesSoundHover()
		{
			_collectBtn.PostStateMachineEvent(@"yesSoundHover");
		}

		public void CollectBtn_Up()
		{
			_collectBtn.PostStateMachineEvent(@"up");
		}

		/// <summary>
		/// The right drink has both plain and "2" variants for every cocktail.
		/// </summary>
		public void DrinkRight_ShowBloodyMary()
		{
			_drinkRight.PostStateMachineEvent(@"ShowBloodyMary");
		}

		public void DrinkRight_ShowWhiteRussian()
		{
			_drinkRight.PostStateMachineEvent(@"ShowWhiteRussian");
		}

		public void DrinkRight_ShowCubaLibre()
		{
			_drinkRight.PostStateMachineEvent(@"ShowCubaLibre");
		}

		public void DrinkRight_ShowDaiquiri()
		{
			_drinkRight.PostStateMachineEvent(@"ShowDaiquiri");
		}

		public void DrinkRight_ShowLongIsland()
		{
			_drinkRight.PostStateMachineEvent(@"ShowLongIsland");
		}

		public void DrinkRight_ShowMargarita()
		{
			_drinkRight.PostStateMachineEvent(@"ShowMargarita");
		}

		public void DrinkRight_ShowPinaColada()
		{
			_drinkRight.PostStateMachineEvent(@"ShowPinaColada");
		}

		public void DrinkRight_ShowBloodyMary2()
		{
			_drinkRight.PostStateMachineEvent(@"ShowBloodyMary2");
		}

		public void DrinkRight_ShowWhiteRussian2()
		{
			_drinkRight.PostStateMachineEvent(@"ShowWhiteRussian2");
		}

		public void DrinkRight_ShowCubaLibre2()
		{
			_drinkRight.PostStateMachineEvent(@"ShowCubaLibre2");
		}

		public void DrinkRight_ShowDaiquiri2()
		{
			_drinkRight.PostStateMachineEvent(@"ShowDaiquiri2");
		}

		public void DrinkRight_ShowLongIsland2()
		{
			_drinkRight.PostStateMachineEvent(@"ShowLongIsland2");
		}

		public void DrinkRight_ShowMargarita2()
		{
			_drinkRight.PostStateMachineEvent(@"ShowMargarita2");
		}

		public void DrinkRight_ShowPinaColada2()
		{
			_drinkRight.PostStateMachineEvent(@"ShowPinaColada2");
		}

		/// <summary>
		/// The left drink has only the plain variants and no "2" events.
		/// </summary>
		public void DrinkLeft_ShowDaiquiri()
		{
			_drinkLeft.PostStateMachineEvent(@"ShowDaiquiri");
		}

		public void DrinkLeft_ShowMargarita()
		{
			_drinkLeft.PostStateMachineEvent(@"ShowMargarita");
		}

		public void DrinkLeft_ShowPinaColada()
		{
			_drinkLeft.PostStateMachineEvent(@"ShowPinaColada");
		}

		public void DrinkLeft_ShowCubaLibre()
		{
			_drinkLeft.PostStateMachineEvent(@"ShowCubaLibre");
		}

		public void DrinkLeft_ShowLongIsland()
		{
			_drinkLeft.PostStateMachineEvent(@"ShowLongIsland");
		}

		public void DrinkLeft_ShowWhiteRussian()
		{
			_drinkLeft.PostStateMachineEvent(@"ShowWhiteRussian");
		}

		public void DrinkLeft_ShowBloodyMary()
		{
			_drinkLeft.PostStateMachineEvent(@"ShowBloodyMary");
		}

		public void ResultScreenMusic_StopMusic()
		{
			_resultScreenMusic.PostStateMachineEvent(@"StopMusic");
		}

		public void ResultScreenMusic_PlayMusicLowWin()
		{
			_resultScreenMusic.PostStateMachineEvent(@"PlayMusicLowWin");
		}

		public void ResultScreenMusic_PlayMusicMediumWin()
		{
			_resultScreenMusic.PostStateMachineEvent(@"PlayMusicMediumWin");
		}

		public void ResultScreenMusic_PlayMusicBigWin()
		{
			_resultScreenMusic.PostStateMachineEvent(@"PlayMusicBigWin");
		}

		public void ResultScreenMusic_PlayIntroMusic()
		{
			_resultScreenMusic.PostStateMachineEvent(@"PlayIntroMusic");
		}

		/// <summary>
		/// Posts "off" to the same node that MoneyAnim and MoneyAnimation_On switch on.
		/// </summary>
		public void MoneyAnimation_Off()
		{
			_moneyAnimation.PostStateMachineEvent(@"off");
		}

		public void MoneyAnimation_On()
		{
			_moneyAnimation.PostStateMachineEvent(@"on");
		}

		/// <summary>
		/// Every node field is public and stays null until InitializeComponents assigns it.
		/// </summary>
		public ControlNode _allContent;
		public ControlNode _moneyAnimation;
		public SpriteNode _bg;
		public ControlNode _headline;
		public ControlNode _bar;
		public ContainerNode _shaker2;
		public ContainerNode _shaker1;
		public ContainerNode _shaker3;
		public ContainerNode _prize_menu;
		public ControlNode _finishPopup;
		public ControlNode _resultScreenMusic;
		public BitmapTextNode _enjoyTxt;
		public BitmapTextNode _txtPickShaker;
		public ControlNode _rightPanelModes;
		public SpriteNode _finishPopupbg;
		public ContainerNode _txt;
		public ControlNode _drinkRight;
		public ControlNode _drinkLeft;
		public BitmapTextNode _txtPrizeMenu;
		public ControlNode _darkBackround;
		public ControlNode _typeOfDrink;
		public CheckBoxNode _shareCheckbox;
		public ButtonNode _collectBtn;
		public LayeredBitmap3TextNode _txtCoinsDesc;
		public BitmapTextNode _coinsTxt;
		public LayeredBitmap3TextNode _txtYouWin;
		public LayeredBitmap3TextNode _txtEnjoyYour;
		public SpriteNode _l2;
		public SpriteNode _l1;
		/// <summary>
		/// Collection fields hold every node sharing one id under their parent, because FindAllById
		/// is used where a scene repeats an id.
		/// </summary>
		public IReadOnlyCollection<BitmapTextNode> _rightPanelModestxtPinaColada;
		public IReadOnlyCollection<BitmapTextNode> _rightPanelModestxtMargarita;
		public IReadOnlyCollection<BitmapTextNode> _rightPanelModestxtLongIsland;
		public IReadOnlyCollection<BitmapTextNode> _rightPanelModestxtDaquiri;
		public IReadOnlyCollection<BitmapTextNode> _rightPanelModestxtCubaLibre;
		public IReadOnlyCollection<BitmapTextNode> _rightPanelModestxtWhiteRussian;
		public IReadOnlyCollection<BitmapTextNode> _rightPanelModestxtBloodyMary;
		public LayeredBitmap3TextNode _txtWinBloodyMary;
		public LayeredBitmap3TextNode _txtWinWhiteRussian;
		public LayeredBitmap3TextNode _txtWinCubaLibre;
		public LayeredBitmap3TextNode _txtWinDaquiri;
		public LayeredBitmap3TextNode _txtWinLongIsland;
		public LayeredBitmap3TextNode _txtWinMargarita;
		public LayeredBitmap3TextNode _txtWinPinaColada;
		public BitmapTextNode _txtShare;
		public IReadOnlyCollection<BitmapTextNode> _collectBtntxtCollect;

		protected override void InitializeComponents()
		{
			// Parents are resolved before their children, because each later lookup searches
			// inside an earlier field; for example _typeOfDrink comes from _txt, which comes from
			// _finishPopup, which comes from _allContent. Reordering these lines would search
			// inside a null field.
			_allContent = _sceneObject.FindById<ControlNode>(@"AllContent");
			// MoneyAnimation is searched from the scene root, not from AllContent, so it sits
			// outside the content that the AllContent show and fade events drive.
			_moneyAnimation = _sceneObject.FindById<ControlNode>(@"MoneyAnimation");
			_bg = _allContent.FindById<SpriteNode>(@"bg");
			_headline = _allContent.FindById<ControlNode>(@"headline");
			_bar = _allContent.FindById<ControlNode>(@"bar");
			_shaker2 = _allContent.FindById<ContainerNode>(@"Shaker2");
			_shaker1 = _allContent.FindById<ContainerNode>(@"Shaker1");
			_shaker3 = _allContent.FindById<ContainerNode>(@"Shaker3");
			_prize_menu = _allContent.FindById<ContainerNode>(@"prize_menu");
			_finishPopup = _allContent.FindById<ControlNode>(@"FinishPopup");
			_resultScreenMusic = _allContent.FindById<ControlNode>(@"ResultScreenMusic");
			_enjoyTxt = _headline.FindById<BitmapTextNode>(@"EnjoyTxt");
			_txtPickShaker = _headline.FindById<BitmapTextNode>(@"txtPickShaker");
			_rightPanelModes = _prize_menu.FindById<ControlNode>(@"RightPanelModes");
			// Both this field and _bg use the id "bg"; they differ only in the parent searched, so
			// the search scope must stay as written.
			_finishPopupbg = _finishPopup.FindById<SpriteNode>(@"bg");
			_txt = _finishPopup.FindById<ContainerNode>(@"txt");
			_drinkRight = _finishPopup.FindById<ControlNode>(@"DrinkRight");
			_drinkLeft = _finishPopup.FindById<ControlNode>(@"DrinkLeft");
			_txtPrizeMenu = _rightPanelModes.FindById<BitmapTextNode>(@"txtPrizeMenu");
			_darkBackround = _rightPanelModes.FindById<ControlNode>(@"DarkBackround");
			_typeOfDrink = _txt.FindById<ControlNode>(@"TypeOfDrink");
			_shareCheckbox = _txt.FindById<CheckBoxNode>(@"ShareCheckbox");
			_collectBtn = _txt.FindById<ButtonNode>(@"CollectBtn");
			_txtCoinsDesc = _txt.FindById<LayeredBitmap3TextNode>(@"txtCoinsDesc");
			_coinsTxt = _txt.FindById<BitmapTextNode>(@"CoinsTxt");
			_txtYouWin = _txt.FindById<LayeredBitmap3TextNode>(@"txtYouWin");
			_txtEnjoyYour = _txt.FindById<LayeredBitmap3TextNode>(@"txtEnjoyYour");
			_l2 = _txt.FindById<SpriteNode>(@"l2");
			_l1 = _txt.FindById<SpriteNode>(@"l1");
			_rightPanelModestxtPinaColada = _rightPanelModes.FindAllById<BitmapTextNode>(@"txtPinaColada");
			_rightPanelModestxtMargarita = _rightPanelModes.FindAllById<BitmapTextNode>(@"txtMargarita");
			_rightPanelModestxtLongIsland = _rightPanelModes.FindAllById<BitmapTextNode>(@"txtLongIsland");
			_rightPanelModestxtDaquiri = _rightPanelModes.FindAllById<BitmapTextNode>(@"txtDaquiri");
			_rightPanelModestxtCubaLibre = _rightPanelModes.FindAllById<BitmapTextNode>(@"txtCubaLibre");
			_rightPanelModestxtWhiteRussian = _rightPanelModes.FindAllById<BitmapTextNode>(@"txtWhiteRussian");
			_rightPanelModestxtBloodyMary = _rightPanelModes.FindAllById<BitmapTextNode>(@"txtBloodyMary");
			_txtWinBloodyMary = _typeOfDrink.FindById<LayeredBitmap3TextNode>(@"txtWinBloodyMary");
			_txtWinWhiteRussian = _typeOfDrink.FindById<LayeredBitmap3TextNode>(@"txtWinWhiteRussian");
			_txtWinCubaLibre = _typeOfDrink.FindById<LayeredBitmap3TextNode>(@"txtWinCubaLibre");
			_txtWinDaquiri = _typeOfDrink.FindById<LayeredBitmap3TextNode>(@"txtWinDaquiri");
			_txtWinLongIsland = _typeOfDrink.FindById<LayeredBitmap3TextNode>(@"txtWinLongIsland");
			_txtWinMargarita = _typeOfDrink.FindById<LayeredBitmap3TextNode>(@"txtWinMargarita");
			_txtWinPinaColada = _typeOfDrink.FindById<LayeredBitmap3TextNode>(@"txtWinPinaColada");
			_txtShare = _shareCheckbox.FindById<BitmapTextNode>(@"txtShare");
			_collectBtntxtCollect = _collectBtn.FindAllById<BitmapTextNode>(@"txtCollect");
			// The base implementation runs only after all fields are set.
			base.InitializeComponents();
		}

		/// <summary>
		/// Each event starts with an empty handler, so it can be raised with no subscribers and no
		/// null check.
		/// </summary>
		public event Action Disposing = () => {};
		public event Action OnCollectClicked = () => {};
		public event Action OnFinishPopupFadeIn = () => {};
		public event Action OnBackButtonClicked = () => {};

	}
}
