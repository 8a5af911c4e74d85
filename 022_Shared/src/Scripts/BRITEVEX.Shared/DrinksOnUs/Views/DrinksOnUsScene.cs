/*
 * A popup view for a cocktail bonus minigame that wraps a loaded scene tree. InitializeComponents
 * resolves named nodes into fields, looking each one up under a parent resolved before it.
 * OnInitialize then wires the collect button and the FinishPopup "ShowFadeIn" state to public
 * events. Callers drive the screen through small methods that post fixed event names to the state
 * machines on those nodes, and they receive clicks, back presses, fade-in and disposal back as
 * events. Closing happens through DoClose with a Unit result.
 */
namespace BRITEVEX.Shared.DrinksOnUs.Views
{
	using global::SYDENOR.Common.UI;
	using global::SYDENOR.Common.UI.Behaviors;
	using global::Evtero.Content;
	using global::Evtero.Scene.V3;
	using global::Evtero.Ext;
	using global::Evtero.Fsm;
	using global::Evtero.Actions;
	using BRITEVEX.CommonViews.BalanceAnimation;
	using System;
	using System.Collections.Generic;
	using global::SYDENOR.Common.Utils;
	using global::Evtero.Scene.V3.Widgets;
	using TypeExtensions = global::Evtero.Ext.TypeExtensions;
	/// <summary>
	/// Binds the class to a scene resource, built with the SharedCM constructor at scene version 1,
	/// so that the base PopupV3 can create it from that resource. It implements the drinks view, a
	/// Unit-result content view, and balance indication on one object.
	/// </summary>
	[global::SYDENOR.Common.UI.SceneResource(@"SevenCocktailBonusMinigame/scene@.object", global::SYDENOR.Common.UI.ScreenConstructor.SharedCM, (global::ContentSystem.Scenes.SceneVersion)1)]
	public class DrinksOnUsScene : global::SYDENOR.Common.UI.PopupV3<global::Evtero.Unit>, global::BRITEVEX.Shared.DrinksOnUs.Views.IDrinkOnUsView, global::SYDENOR.Common.UI.IContentViewWithResult<global::Evtero.Unit, global::Evtero.Scene.V3.AbstractNode>, global::BRITEVEX.CommonViews.BalanceAnimation.IBalanceIndication
	{
		/// <summary>
		/// The root of most lookups. It carries the ShowIntro, ShowPopup and ShowPopupFadeOut
		/// states, and it holds the Shaker0..Shaker6 slots that AddShaker fills.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _allContent;
		/// <summary>
		/// Resolved directly from _sceneObject rather than under _allContent, so it sits outside
		/// the AllContent subtree. It only takes the "on" and "off" events.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _moneyAnimation;
		public global::Evtero.Scene.V3.SpriteNode _bg;
		public global::Evtero.Scene.V3.ControlNode _headline;
		public global::Evtero.Scene.V3.ControlNode _bar;
		/// <summary>
		/// The seven shaker slots, Shaker0..Shaker6. AddShaker looks the slot up again by its id
		/// instead of reading these fields.
		/// </summary>
		public global::Evtero.Scene.V3.ContainerNode _shaker0;
		public global::Evtero.Scene.V3.ContainerNode _shaker1;
		public global::Evtero.Scene.V3.ContainerNode _shaker2;
		public global::Evtero.Scene.V3.ContainerNode _shaker3;
		public global::Evtero.Scene.V3.ContainerNode _shaker4;
		public global::Evtero.Scene.V3.ContainerNode _shaker5;
		public global::Evtero.Scene.V3.ContainerNode _shaker6;
		public global::Evtero.Scene.V3.ContainerNode _prize_menu;
		/// <summary>
		/// Its state machine's "ShowFadeIn" state is hooked in OnInitialize to raise
		/// OnFinishPopupFadeIn. It is also the search root for the popup's bg and txt nodes.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _finishPopup;
		public global::Evtero.Scene.V3.ControlNode _resultScreenMusic;
		public global::Evtero.Scene.V3.BitmapTextNode _txtEnjoyTitle;
		public global::Evtero.Scene.V3.ControlNode _lucyAnim;
		/// <summary>
		/// Found under _prize_menu. It is the target of the RightPanelModes_* events and the search
		/// root for the multiplier texts, the prize menu title, the dark background and the
		/// cocktail name collections.
		/// </summary>
		public global::Evtero.Scene.V3.ControlNode _rightPanelModes;
		public global::Evtero.Scene.V3.SpriteNode _finishPopupbg;
		public global::Evtero.Scene.V3.ContainerNode _txt;
		public global::Evtero.Scene.V3.ContainerNode _root;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _hair_back;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _hand_L;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _body;
		public global::Evtero.Scene.V3.TexturedMeshNode _eye_whites;
		public global::Evtero.Scene.V3.TexturedMeshNode _eyeball_L;
		public global::Evtero.Scene.V3.TexturedMeshNode _eyeball_R;
		public global::Evtero.Scene.V3.TexturedMeshNode _eye_R_pupil;
		public global::Evtero.Scene.V3.TexturedMeshNode _eye_L_pupil;
		public global::Evtero.Scene.V3.TexturedMeshNode _face_shadow;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _face;
		public global::Evtero.Scene.V3.TexturedMeshNode _eye_open_R;
		public global::Evtero.Scene.V3.TexturedMeshNode _eye_open_L;
		public global::Evtero.Scene.V3.TexturedMeshNode _eyelash_L;
		public global::Evtero.Scene.V3.TexturedMeshNode _eyelash_R;
		public global::Evtero.Scene.V3.TexturedMeshNode _eye_closed_R;
		public global::Evtero.Scene.V3.TexturedMeshNode _eye_closed_L;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _hair_bang;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _hand_R_shoulder;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _hand_R_forearm;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _hand_R_fist;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _hair_strand;
		public global::Evtero.Scene.V3.TexturedMeshNode _bage;
		public global::Evtero.Scene.V3.TexturedSkinnerNode _mouth;
		/// <summary>
		/// Seven multiplier labels, suffixed 0..6. SetMultiplierText writes them in reverse index
		/// order through a fresh lookup rather than through these fields.
		/// </summary>
		public global::Evtero.Scene.V3.LayeredBitmap2TextNode _cocktailMultiplier_0;
		public global::Evtero.Scene.V3.LayeredBitmap2TextNode _cocktailMultiplier_1;
		public global::Evtero.Scene.V3.LayeredBitmap2TextNode _cocktailMultiplier_2;
		public global::Evtero.Scene.V3.LayeredBitmap2TextNode _cocktailMultiplier_3;
		public global::Evtero.Scene.V3.LayeredBitmap2TextNode _cocktailMultiplier_4;
		public global::Evtero.Scene.V3.LayeredBitmap2TextNode _cocktailMultiplier_5;
		public global::Evtero.Scene.V3.LayeredBitmap2TextNode _cocktailMultiplier_6;
		public global::Evtero.Scene.V3.BitmapTextNode _txtPrizeMenu;
		public global::Evtero.Scene.V3.ControlNode _darkBackround;
		public global::Evtero.Scene.V3.LayeredBitmap3TextNode _txtPrizeTitle;
		/// <summary>
		/// Exposed read-only through ShareCheckBoxNode. It is also the search root for _txtShare.
		/// </summary>
		public global::Evtero.Scene.V3.Widgets.CheckBoxNode _shareCheckbox;
		public global::Evtero.Scene.V3.Widgets.ButtonNode _collectBtn;
		public global::Evtero.Scene.V3.LayeredBitmap3TextNode _txtCoinsDesc;
		public global::Evtero.Scene.V3.BitmapTextNode _coinsTxt;
		public global::Evtero.Scene.V3.LayeredBitmap3TextNode _txtYouWin;
		public global::Evtero.Scene.V3.LayeredBitmap3TextNode _txtEnjoyYour;
		public global::Evtero.Scene.V3.SpriteNode _l2;
		public global::Evtero.Scene.V3.SpriteNode _l1;
		/// <summary>
		/// These collections come from FindAllById, so each can hold every node under
		/// _rightPanelModes with that id, not just one.
		/// </summary>
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.LayeredBitmap3TextNode> _rightPanelModestxtRainbow;
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.LayeredBitmap3TextNode> _rightPanelModestxtMargarita;
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.LayeredBitmap3TextNode> _rightPanelModestxtLongIsland;
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.LayeredBitmap3TextNode> _rightPanelModestxtDaquiri;
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.LayeredBitmap3TextNode> _rightPanelModestxtCubaLibre;
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.LayeredBitmap3TextNode> _rightPanelModestxtWhiteRussian;
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.LayeredBitmap3TextNode> _rightPanelModestxtBloodyMary;
		public global::Evtero.Scene.V3.ContainerNode _lucy;
		public global::Evtero.Scene.V3.BitmapTextNode _txtShare;
		/// <summary>
		/// Also filled by FindAllById under _collectBtn, so all "txtCollect" text nodes inside the
		/// button are kept.
		/// </summary>
		public System.Collections.Generic.IReadOnlyCollection<global::Evtero.Scene.V3.BitmapTextNode> _collectBtntxtCollect;
		/// <summary>
		/// The container chain of the character rig, body_1 → body_2 → body_3 → neck → head and so
		/// on. Each field is looked up under the one above it, so the assignment order in
		/// InitializeComponents has to keep parents first.
		/// </summary>
		public global::Evtero.Scene.V3.ContainerNode _body_1;
		public global::Evtero.Scene.V3.ContainerNode _body_2;
		public global::Evtero.Scene.V3.ContainerNode _body_3;
		public global::Evtero.Scene.V3.ContainerNode _body_3D_front;
		public global::Evtero.Scene.V3.ContainerNode _body_3D_back;
		public global::Evtero.Scene.V3.ContainerNode _neck;
		public global::Evtero.Scene.V3.ContainerNode _shoulder_R;
		public global::Evtero.Scene.V3.ContainerNode _shoulder_L;
		public global::Evtero.Scene.V3.ContainerNode _body4;
		public global::Evtero.Scene.V3.ContainerNode _head;
		/// <summary>
		/// Names that join a parent id and a child id hold the ContainerNode with the child id
		/// found under that parent. For example, this one is "hand_R_shoulder" under shoulder_R. It
		/// is a different field and type from _hand_R_shoulder, which is the TexturedSkinnerNode
		/// with the same id searched from _lucyAnim.
		/// </summary>
		public global::Evtero.Scene.V3.ContainerNode _shoulder_Rhand_R_shoulder;
		public global::Evtero.Scene.V3.ContainerNode _shoulder_Lhand_L;
		public global::Evtero.Scene.V3.ContainerNode _headhair_bang;
		public global::Evtero.Scene.V3.ContainerNode _hair_3D;
		public global::Evtero.Scene.V3.ContainerNode _headhair_back;
		public global::Evtero.Scene.V3.ContainerNode _face_3D;
		public global::Evtero.Scene.V3.ContainerNode _headface_shadow;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_shoulderhand_R_forearm;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_shoulder4;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_shoulder3;
		public global::Evtero.Scene.V3.ContainerNode _hand_L3;
		public global::Evtero.Scene.V3.ContainerNode _hair_3Dhair_strand;
		public global::Evtero.Scene.V3.ContainerNode _hair_back2;
		public global::Evtero.Scene.V3.ContainerNode _face_3Deye_closed_R;
		public global::Evtero.Scene.V3.ContainerNode _face_3Deye_closed_L;
		public global::Evtero.Scene.V3.ContainerNode _eye_open_L2;
		public global::Evtero.Scene.V3.ContainerNode _face_3Deye_open_R;
		public global::Evtero.Scene.V3.ContainerNode _face_3Deyeball_R;
		public global::Evtero.Scene.V3.ContainerNode _face_3Deyeball_L;
		public global::Evtero.Scene.V3.ContainerNode _lips_1;
		public global::Evtero.Scene.V3.ContainerNode _lips_4;
		public global::Evtero.Scene.V3.ContainerNode _lips_3;
		public global::Evtero.Scene.V3.ContainerNode _lips_2;
		public global::Evtero.Scene.V3.ContainerNode _face_3Dmouth;
		public global::Evtero.Scene.V3.ContainerNode _face_3Dface;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_forearmhand_R_fist;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_forearm3;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_forearm4;
		public global::Evtero.Scene.V3.ContainerNode _hair_single;
		public global::Evtero.Scene.V3.ContainerNode _hair_back3;
		public global::Evtero.Scene.V3.ContainerNode _eye_open_L2eyelash_L;
		public global::Evtero.Scene.V3.ContainerNode _eye_open_Reyelash_R;
		public global::Evtero.Scene.V3.ContainerNode _eyeball_Reye_R_pupil;
		public global::Evtero.Scene.V3.ContainerNode _eyeball_L_pupil;
		public global::Evtero.Scene.V3.ContainerNode _mouth3;
		public global::Evtero.Scene.V3.ContainerNode _mouth4;
		public global::Evtero.Scene.V3.ContainerNode _mouth5;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_fist3;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_fist4;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_fist5;
		public global::Evtero.Scene.V3.ContainerNode _hand_R_fist2;
		/// <summary>
		/// Every event starts with an empty handler, so raising it needs no null check even when
		/// nothing has subscribed.
		/// </summary>
		public event System.Action Disposing = () => {};
		public event System.Action OnCollectClicked = () => {};
		public event System.Action OnFinishPopupFadeIn = () => {};
		public event System.Action OnBackButtonClicked = () => {};
		/// <summary>
		/// Only forwards the scene node and content manager to the base. Fields stay null until
		/// InitializeComponents runs.
		/// </summary>
		public DrinksOnUsScene(global::Evtero.Scene.V3.ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager) {
		}
		/// <summary>
		/// Returns the field as is, so it is null until InitializeComponents has assigned it.
		/// </summary>
		public global::Evtero.Scene.V3.Widgets.CheckBoxNode ShareCheckBoxNode
		{
			get
			{
				return _shareCheckbox;
			}
		}
		/// <summary>
		/// Calls the base first, then subscribes. It relies on _collectBtn and _finishPopup already
		/// being resolved. FindStateById's result is used without a check, so the scene must define
		/// a "ShowFadeIn" state.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();
			// A named method is used so that Dispose can remove exactly this handler with -=.
			_collectBtn.Clicked += OnCollectClickedInternal;
			// Wrapping the event in a lambda reads OnFinishPopupFadeIn's subscribers each time the
			// state is entered. Handlers added after initialization are therefore still called,
			// which would not happen if the delegate itself were added here.
			_finishPopup.StateMachine.FindStateById("ShowFadeIn").EnterAction.Beginning += () =>
			{
				OnFinishPopupFadeIn();
			};
		}
		/// <summary>
		/// Negates the Evtero TypeExtensions.IsAssignableFrom check between the requested behavior
		/// type and TrackLandscapeBehavior. The answer is false for behavior types that check
		/// matches and true for every other type.
		/// </summary>
		public override bool IsBehaviorSupported<TSceneBehavior>()
		{
			return !TypeExtensions.IsAssignableFrom(typeof(TSceneBehavior), typeof(TrackLandscapeBehavior));
		}
		/// <summary>
		/// The base method is not called. A back press only raises OnBackButtonClicked, and
		/// whatever subscribes decides whether to close.
		/// </summary>
		protected override void OnBackButton()
		{
			OnBackButtonClicked();
		}
		/// <summary>
		/// Forwards the button click to the public event. Keeping a named method here lets Dispose
		/// unsubscribe it.
		/// </summary>
		private void OnCollectClickedInternal()
		{
			OnCollectClicked();
		}
		/// <summary>
		/// Parents the given node into slot "Shaker{index}" under _allContent; index 3 goes to
		/// "Shaker3". Only 0..6 match the slots resolved in InitializeComponents. The lookup result
		/// is used without a null check, so the index has to name an existing slot.
		/// </summary>
		public void AddShaker(int index, Evtero.Scene.V3.ContainerNode shakerNode)
		{
			_allContent.FindById<Evtero.Scene.V3.ContainerNode>($"Shaker{index}").AddChild(shakerNode);
		}
		public void SetMultiplierText(int index, string text)
		{
			// Reverses the order: index 0 writes cocktailMultiplier_6, index 2 writes
			// cocktailMultiplier_4, and index 6 writes cocktailMultiplier_0. An index of 7 gives x
			// = -1, which names none of the resolved labels.
			var x = 6 - index;
			var nodeById = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>($"cocktailMultiplier_{x}");
			// If the lookup yields null, nothing is written and no error is raised.
			if(nodeById != null)
			{
				nodeById.TextRenderer.Text = text;
			}
		}
		/// <summary>
		/// Posts "idle_all_repeat" to the character animation node.
		/// </summary>
		public void PlayLucyAnimIdle()
		{
			LucyAnim_IdleAllRepeat();
		}
		/// <summary>
		/// Posts the single "action" event, not "action_repeat".
		/// </summary>
		public void PlayLucyAnimAction()
		{
			LucyAnim_Action();
		}
		/// <summary>
		/// Posts "ShowPopup" to the AllContent state machine.
		/// </summary>
		public void PlayShowPopupAnim()
		{
			AllContent_ShowPopup();
		}
		/// <summary>
		/// Writes the string as given, so any number formatting belongs to the caller.
		/// </summary>
		public void SetCoinsAmount(string text)
		{
			_coinsTxt.TextRenderer.Text = text;
		}
		/// <summary>
		/// The three music methods each post one tier event to ResultScreenMusic: big, medium or
		/// low win. Choosing the tier is left to the caller.
		/// </summary>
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
		}
		/// <summary>
		/// Removes the click handler first. Disposing is raised only on the explicit disposing path
		/// and before base.Dispose, so subscribers run while the scene is still intact.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_collectBtn.Clicked -= OnCollectClickedInternal;
			if(disposing)
			{
				Disposing();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Posts "ShowPopupFadeOut" to AllContent.
		/// </summary>
		public void FadeOutAction()
		{
			AllContent_ShowPopupFadeOut();
		}
		/// <summary>
		/// Posts "on" to the MoneyAnimation node. Nothing in this class posts "off" except
		/// MoneyAnimation_Off.
		/// </summary>
		public void MoneyAnim()
		{
			MoneyAnimation_On();
		}
		/// <summary>
		/// Posts "StopMusic" to the result music node. No separate coin sound event is posted here.
		/// </summary>
		public void PlayCoinsSound()
		{
			ResultScreenMusic_StopMusic();
		}
		/// <summary>
		/// Disables only the collect button. The share checkbox is left as it is.
		/// </summary>
		public void DisableButtons()
		{
			_collectBtn.Disabled = true;
		}
		/// <summary>
		/// Closes through the base DoClose with Unit.Nothing, because the popup's result type is
		/// Unit and carries no value.
		/// </summary>
		public void CloseWithResult()
		{
			DoClose(Evtero.Unit.Nothing);
		}
		/// <summary>
		/// Builds a new default configuration on every call.
		/// </summary>
		public BRITEVEX.CommonViews.BalanceAnimation.BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
		{
			return new BRITEVEX.CommonViews.BalanceAnimation.BalanceIndicationConfiguration();
		}
		/// <summary>
		/// Each wrapper below posts one fixed event name to one node's state machine. The strings
		/// must match the event names defined in the scene, and case matters, for example "phase1"
		/// and "ShowPopup" as written.
		/// </summary>
		public void AllContent_ShowIntro() { _allContent.PostStateMachineEvent("ShowIntro"); }
		public void AllContent_ShowPopup() { _allContent.PostStateMachineEvent("ShowPopup"); }
		public void AllContent_ShowPopupFadeOut() { _allContent.PostStateMachineEvent("ShowPopupFadeOut"); }
		public void Headline_Show1() { _headline.PostStateMachineEvent("Show1"); }
		public void Headline_Show2() { _headline.PostStateMachineEvent("Show2"); }
		/// <summary>
		/// Twelve bar phases, "phase1" to "phase12". Each call posts one event, and any progression
		/// between phases is up to the caller.
		/// </summary>
		public void Bar_Phase1() { _bar.PostStateMachineEvent("phase1"); }
		public void Bar_Phase2() { _bar.PostStateMachineEvent("phase2"); }
		public void Bar_Phase3() { _bar.PostStateMachineEvent("phase3"); }
		public void Bar_Phase4() { _bar.PostStateMachineEvent("phase4"); }
		public void Bar_Phase5() { _bar.PostStateMachineEvent("phase5"); }
		public void Bar_Phase6() { _bar.PostStateMachineEvent("phase6"); }
		public void Bar_Phase7() { _bar.PostStateMachineEvent("phase7"); }
		public void Bar_Phase8() { _bar.PostStateMachineEvent("phase8"); }
		public void Bar_Phase9() { _bar.PostStateMachineEvent("phase9"); }
		public void Bar_Phase10() { _bar.PostStateMachineEvent("phase10"); }
		public void Bar_Phase11() { _bar.PostStateMachineEvent("phase11"); }
		public void Bar_Phase12() { _bar.PostStateMachineEvent("phase12"); }
		/// <summary>
		/// Character animation events. The "_repeat" variants are the ones PlayLucyAnimIdle uses
		/// ("idle_all_repeat").
		/// </summary>
		public void LucyAnim_Default() { _lucyAnim.PostStateMachineEvent("default"); }
		public void LucyAnim_Action() { _lucyAnim.PostStateMachineEvent("action"); }
		public void LucyAnim_Idle1() { _lucyAnim.PostStateMachineEvent("idle_1"); }
		public void LucyAnim_Idle2() { _lucyAnim.PostStateMachineEvent("idle_2"); }
		public void LucyAnim_IdleAll() { _lucyAnim.PostStateMachineEvent("idle_all"); }
		public void LucyAnim_ActionRepeat() { _lucyAnim.PostStateMachineEvent("action_repeat"); }
		public void LucyAnim_Idle1Repeat() { _lucyAnim.PostStateMachineEvent("idle_1_repeat"); }
		public void LucyAnim_Idle2Repeat() { _lucyAnim.PostStateMachineEvent("idle_2_repeat"); }
		public void LucyAnim_IdleAllRepeat() { _lucyAnim.PostStateMachineEvent("idle_all_repeat"); }
		/// <summary>
		/// Each cocktail on the right panel has two event names, with and without a trailing "2",
		/// and both are posted exactly as written.
		/// </summary>
		public void RightPanelModes_ShowDefault() { _rightPanelModes.PostStateMachineEvent("ShowDefault"); }
		public void RightPanelModes_ShowPinaColada2() { _rightPanelModes.PostStateMachineEvent("ShowPinaColada2"); }
		public void RightPanelModes_ShowMargarita2() { _rightPanelModes.PostStateMachineEvent("ShowMargarita2"); }
		public void RightPanelModes_ShowLongIsland2() { _rightPanelModes.PostStateMachineEvent("ShowLongIsland2"); }
		public void RightPanelModes_ShowDaiquiri2() { _rightPanelModes.PostStateMachineEvent("ShowDaiquiri2"); }
		public void RightPanelModes_ShowCubaLibre2() { _rightPanelModes.PostStateMachineEvent("ShowCubaLibre2"); }
		public void RightPanelModes_ShowWhiteRussian2() { _rightPanelModes.PostStateMachineEvent("ShowWhiteRussian2"); }
		public void RightPanelModes_ShowBloodyMary2() { _rightPanelModes.PostStateMachineEvent("ShowBloodyMary2"); }
		public void RightPanelModes_ShowLongIsland() { _rightPanelModes.PostStateMachineEvent("ShowLongIsland"); }
		public void RightPanelModes_ShowDaiquiri() { _rightPanelModes.PostStateMachineEvent("ShowDaiquiri"); }
		public void RightPanelModes_ShowCubaLibre() { _rightPanelModes.PostStateMachineEvent("ShowCubaLibre"); }
		public void RightPanelModes_ShowWhiteRussian() { _rightPanelModes.PostStateMachineEvent("ShowWhiteRussian"); }
		public void RightPanelModes_ShowPinaColada() { _rightPanelModes.PostStateMachineEvent("ShowPinaColada"); }
		public void RightPanelModes_ShowMargarita() { _rightPanelModes.PostStateMachineEvent("ShowMargarita"); }
		public void RightPanelModes_ShowBloodyMary() { _rightPanelModes.PostStateMachineEvent("ShowBloodyMary"); }
		public void DarkBackround_ShowElement() { _darkBackround.PostStateMachineEvent("ShowElement"); }
		public void DarkBackround_HideElement() { _darkBackround.PostStateMachineEvent("HideElement"); }
		/// <summary>
		/// "ShowFadeIn" is also the id of the state whose entry OnInitialize hooks to raise
		/// OnFinishPopupFadeIn.
		/// </summary>
		public void FinishPopup_ShowDefault() { _finishPopup.PostStateMachineEvent("ShowDefault"); }
		public void FinishPopup_ShowFadeIn() { _finishPopup.PostStateMachineEvent("ShowFadeIn"); }
		/// <summary>
		/// Hover and release events for the share checkbox and collect button, in "noSoundHover",
		/// "yesSoundHover" and "up" forms.
		/// </summary>
		public void ShareCheckbox_NoSoundHover() { _shareCheckbox.PostStateMachineEvent("noSoundHover"); }
		public void ShareCheckbox_YesSoundHover() { _shareCheckbox.PostStateMachineEvent("yesSoundHover"); }
		public void ShareCheckbox_Up() { _shareCheckbox.PostStateMachineEvent("up"); }
		public void CollectBtn_NoSoundHover() { _collectBtn.PostStateMachineEvent("noSoundHover"); }
		public void CollectBtn_YesSoundHover() { _collectBtn.PostStateMachineEvent("yesSoundHover"); }
		public void CollectBtn_Up() { _collectBtn.PostStateMachineEvent("up"); }
		/// <summary>
		/// Stop, three win tiers and intro music, all posted to the same ResultScreenMusic node.
		/// </summary>
		public void ResultScreenMusic_StopMusic() { _resultScreenMusic.PostStateMachineEvent("StopMusic"); }
		public void ResultScreenMusic_PlayMusicLowWin() { _resultScreenMusic.PostStateMachineEvent("PlayMusicLowWin"); }
		public void ResultScreenMusic_PlayMusicMediumWin() { _resultScreenMusic.PostStateMachineEvent("PlayMusicMediumWin"); }
		public void ResultScreenMusic_PlayMusicBigWin() { _resultScreenMusic.PostStateMachineEvent("PlayMusicBigWin"); }
		public void ResultScreenMusic_PlayIntroMusic() { _resultScreenMusic.PostStateMachineEvent("PlayIntroMusic"); }
		/// <summary>
		/// Posts "off" to the MoneyAnimation node, the counterpart of MoneyAnimation_On.
		/// </summary>
		public void MoneyAnimation_Off() { _moneyAnimation.PostStateMachineEvent("off"); }
		public void MoneyAnimation_On() { _moneyAnimation.PostStateMachineEvent("on"); }
		/// <summary>
		/// Resolves fields top-down: AllContent and MoneyAnimation from _sceneObject, then each
		/// child under a node resolved on an earlier line. The base call comes last, so base
		/// initialization runs with every field already set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_allContent = _sceneObject.FindById<Evtero.Scene.V3.ControlNode>("AllContent");
			_moneyAnimation = _sceneObject.FindById<Evtero.Scene.V3.ControlNode>("MoneyAnimation");
			// The id "bg" exists in more than one place. The search root decides which node is
			// returned: _allContent here, _finishPopup for _finishPopupbg.
			_bg = _allContent.FindById<Evtero.Scene.V3.SpriteNode>("bg");
			_headline = _allContent.FindById<Evtero.Scene.V3.ControlNode>("headline");
			_bar = _allContent.FindById<Evtero.Scene.V3.ControlNode>("bar");
			_shaker0 = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("Shaker0");
			_shaker1 = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("Shaker1");
			_shaker2 = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("Shaker2");
			_shaker3 = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("Shaker3");
			_shaker4 = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("Shaker4");
			_shaker5 = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("Shaker5");
			_shaker6 = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("Shaker6");
			_prize_menu = _allContent.FindById<Evtero.Scene.V3.ContainerNode>("prize_menu");
			_finishPopup = _allContent.FindById<Evtero.Scene.V3.ControlNode>("FinishPopup");
			_resultScreenMusic = _allContent.FindById<Evtero.Scene.V3.ControlNode>("ResultScreenMusic");
			_txtEnjoyTitle = _headline.FindById<Evtero.Scene.V3.BitmapTextNode>("txtEnjoyTitle");
			// The character animation node lives under bar. The rig parts below are searched from
			// it as skinned or mesh nodes by their ids.
			_lucyAnim = _bar.FindById<Evtero.Scene.V3.ControlNode>("LucyAnim");
			_rightPanelModes = _prize_menu.FindById<Evtero.Scene.V3.ControlNode>("RightPanelModes");
			_finishPopupbg = _finishPopup.FindById<Evtero.Scene.V3.SpriteNode>("bg");
			_txt = _finishPopup.FindById<Evtero.Scene.V3.ContainerNode>("txt");
			_root = _lucyAnim.FindById<Evtero.Scene.V3.ContainerNode>("root");
			_hair_back = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("hair_back");
			_hand_L = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("hand_L");
			_body = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("body");
			_eye_whites = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eye_whites");
			_eyeball_L = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eyeball_L");
			_eyeball_R = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eyeball_R");
			_eye_R_pupil = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eye_R_pupil");
			_eye_L_pupil = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eye_L_pupil");
			_face_shadow = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("face_shadow");
			_face = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("face");
			_eye_open_R = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eye_open_R");
			_eye_open_L = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eye_open_L");
			_eyelash_L = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eyelash_L");
			_eyelash_R = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eyelash_R");
			_eye_closed_R = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eye_closed_R");
			_eye_closed_L = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("eye_closed_L");
			_hair_bang = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("hair_bang");
			_hand_R_shoulder = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("hand_R_shoulder");
			_hand_R_forearm = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("hand_R_forearm");
			_hand_R_fist = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("hand_R_fist");
			_hair_strand = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("hair_strand");
			_bage = _lucyAnim.FindById<Evtero.Scene.V3.TexturedMeshNode>("bage");
			_mouth = _lucyAnim.FindById<Evtero.Scene.V3.TexturedSkinnerNode>("mouth");
			// The seven multiplier labels are resolved here from _rightPanelModes, the same root
			// SetMultiplierText searches.
			_cocktailMultiplier_0 = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>("cocktailMultiplier_0");
			_cocktailMultiplier_1 = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>("cocktailMultiplier_1");
			_cocktailMultiplier_2 = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>("cocktailMultiplier_2");
			_cocktailMultiplier_3 = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>("cocktailMultiplier_3");
			_cocktailMultiplier_4 = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>("cocktailMultiplier_4");
			_cocktailMultiplier_5 = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>("cocktailMultiplier_5");
			_cocktailMultiplier_6 = _rightPanelModes.FindById<Evtero.Scene.V3.LayeredBitmap2TextNode>("cocktailMultiplier_6");
			_txtPrizeMenu = _rightPanelModes.FindById<Evtero.Scene.V3.BitmapTextNode>("txtPrizeMenu");
			_darkBackround = _rightPanelModes.FindById<Evtero.Scene.V3.ControlNode>("DarkBackround");
			// The prize title, share checkbox, collect button and coin texts all sit under the
			// popup's txt container.
			_txtPrizeTitle = _txt.FindById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtPrizeTitle");
			_shareCheckbox = _txt.FindById<Evtero.Scene.V3.Widgets.CheckBoxNode>("ShareCheckbox");
			_collectBtn = _txt.FindById<Evtero.Scene.V3.Widgets.ButtonNode>("CollectBtn");
			_txtCoinsDesc = _txt.FindById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtCoinsDesc");
			_coinsTxt = _txt.FindById<Evtero.Scene.V3.BitmapTextNode>("CoinsTxt");
			_txtYouWin = _txt.FindById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtYouWin");
			_txtEnjoyYour = _txt.FindById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtEnjoyYour");
			_l2 = _txt.FindById<Evtero.Scene.V3.SpriteNode>("l2");
			_l1 = _txt.FindById<Evtero.Scene.V3.SpriteNode>("l1");
			// FindAllById gathers every match with the id into a read-only collection, unlike
			// FindById, which yields one node.
			_rightPanelModestxtRainbow = _rightPanelModes.FindAllById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtRainbow");
			_rightPanelModestxtMargarita = _rightPanelModes.FindAllById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtMargarita");
			_rightPanelModestxtLongIsland = _rightPanelModes.FindAllById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtLongIsland");
			_rightPanelModestxtDaquiri = _rightPanelModes.FindAllById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtDaquiri");
			_rightPanelModestxtCubaLibre = _rightPanelModes.FindAllById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtCubaLibre");
			_rightPanelModestxtWhiteRussian = _rightPanelModes.FindAllById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtWhiteRussian");
			_rightPanelModestxtBloodyMary = _rightPanelModes.FindAllById<Evtero.Scene.V3.LayeredBitmap3TextNode>("txtBloodyMary");
			// The rig's container chain starts at Lucy under root. Every following lookup depends
			// on the node assigned just above it.
			_lucy = _root.FindById<Evtero.Scene.V3.ContainerNode>("Lucy");
			_txtShare = _shareCheckbox.FindById<Evtero.Scene.V3.BitmapTextNode>("txtShare");
			_collectBtntxtCollect = _collectBtn.FindAllById<Evtero.Scene.V3.BitmapTextNode>("txtCollect");
			_body_1 = _lucy.FindById<Evtero.Scene.V3.ContainerNode>("body_1");
			_body_2 = _body_1.FindById<Evtero.Scene.V3.ContainerNode>("body_2");
			_body_3 = _body_2.FindById<Evtero.Scene.V3.ContainerNode>("body_3");
			_body_3D_front = _body_2.FindById<Evtero.Scene.V3.ContainerNode>("body_3D_front");
			_body_3D_back = _body_2.FindById<Evtero.Scene.V3.ContainerNode>("body_3D_back");
			_neck = _body_3.FindById<Evtero.Scene.V3.ContainerNode>("neck");
			_shoulder_R = _body_3.FindById<Evtero.Scene.V3.ContainerNode>("shoulder_R");
			_shoulder_L = _body_3.FindById<Evtero.Scene.V3.ContainerNode>("shoulder_L");
			_body4 = _body_3D_front.FindById<Evtero.Scene.V3.ContainerNode>("body4");
			_head = _neck.FindById<Evtero.Scene.V3.ContainerNode>("head");
			// The id "hand_R_shoulder" is searched again under shoulder_R as a ContainerNode. The
			// earlier lookup from _lucyAnim returns a TexturedSkinnerNode, and the two results are
			// kept apart.
			_shoulder_Rhand_R_shoulder = _shoulder_R.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_shoulder");
			_shoulder_Lhand_L = _shoulder_L.FindById<Evtero.Scene.V3.ContainerNode>("hand_L");
			_headhair_bang = _head.FindById<Evtero.Scene.V3.ContainerNode>("hair_bang");
			_hair_3D = _head.FindById<Evtero.Scene.V3.ContainerNode>("hair_3D");
			_headhair_back = _head.FindById<Evtero.Scene.V3.ContainerNode>("hair_back");
			_face_3D = _head.FindById<Evtero.Scene.V3.ContainerNode>("face_3D");
			_headface_shadow = _head.FindById<Evtero.Scene.V3.ContainerNode>("face_shadow");
			_hand_R_shoulderhand_R_forearm = _shoulder_Rhand_R_shoulder.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_forearm");
			_hand_R_shoulder4 = _shoulder_Rhand_R_shoulder.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_shoulder4");
			_hand_R_shoulder3 = _shoulder_Rhand_R_shoulder.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_shoulder3");
			_hand_L3 = _shoulder_Lhand_L.FindById<Evtero.Scene.V3.ContainerNode>("hand_L3");
			_hair_3Dhair_strand = _hair_3D.FindById<Evtero.Scene.V3.ContainerNode>("hair_strand");
			_hair_back2 = _headhair_back.FindById<Evtero.Scene.V3.ContainerNode>("hair_back2");
			// Face parts such as eyes, lips and mouth are containers under face_3D, separate from
			// the mesh nodes with the same ids found earlier.
			_face_3Deye_closed_R = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("eye_closed_R");
			_face_3Deye_closed_L = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("eye_closed_L");
			_eye_open_L2 = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("eye_open_L2");
			_face_3Deye_open_R = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("eye_open_R");
			_face_3Deyeball_R = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("eyeball_R");
			_face_3Deyeball_L = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("eyeball_L");
			_lips_1 = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("lips_1");
			_lips_4 = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("lips_4");
			_lips_3 = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("lips_3");
			_lips_2 = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("lips_2");
			_face_3Dmouth = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("mouth");
			_face_3Dface = _face_3D.FindById<Evtero.Scene.V3.ContainerNode>("face");
			// The right hand's fist and its child pieces are resolved under the forearm container.
			_hand_R_forearmhand_R_fist = _hand_R_shoulderhand_R_forearm.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_fist");
			_hand_R_forearm3 = _hand_R_shoulderhand_R_forearm.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_forearm3");
			_hand_R_forearm4 = _hand_R_shoulderhand_R_forearm.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_forearm4");
			_hair_single = _hair_3Dhair_strand.FindById<Evtero.Scene.V3.ContainerNode>("hair_single");
			_hair_back3 = _hair_back2.FindById<Evtero.Scene.V3.ContainerNode>("hair_back3");
			_eye_open_L2eyelash_L = _eye_open_L2.FindById<Evtero.Scene.V3.ContainerNode>("eyelash_L");
			_eye_open_Reyelash_R = _face_3Deye_open_R.FindById<Evtero.Scene.V3.ContainerNode>("eyelash_R");
			_eyeball_Reye_R_pupil = _face_3Deyeball_R.FindById<Evtero.Scene.V3.ContainerNode>("eye_R_pupil");
			// This lookup uses the id "eyeball_L_pupil", while the right side uses "eye_R_pupil".
			// Each id must match the scene as written.
			_eyeball_L_pupil = _face_3Deyeball_L.FindById<Evtero.Scene.V3.ContainerNode>("eyeball_L_pupil");
			_mouth3 = _face_3Dmouth.FindById<Evtero.Scene.V3.ContainerNode>("mouth3");
			_mouth4 = _face_3Dmouth.FindById<Evtero.Scene.V3.ContainerNode>("mouth4");
			_mouth5 = _face_3Dmouth.FindById<Evtero.Scene.V3.ContainerNode>("mouth5");
			_hand_R_fist3 = _hand_R_forearmhand_R_fist.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_fist3");
			_hand_R_fist4 = _hand_R_forearmhand_R_fist.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_fist4");
			_hand_R_fist5 = _hand_R_forearmhand_R_fist.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_fist5");
			_hand_R_fist2 = _hand_R_forearmhand_R_fist.FindById<Evtero.Scene.V3.ContainerNode>("hand_R_fist2");
			// Called after every field is assigned, so anything the base does at this point sees a
			// fully resolved set of nodes.
			base.InitializeComponents();
		}
	}
}
