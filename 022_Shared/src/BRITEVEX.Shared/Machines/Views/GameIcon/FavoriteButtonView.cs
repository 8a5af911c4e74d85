/*
 * Wraps the shared favourites badge scene, turning touch and hover on the favourites icon into the
 * two public events. Each public method posts one fixed event name to the icon's state machine or
 * to the indication container's state machine. InitializeComponents finds both nodes by id, and
 * the constructor body then subscribes to the icon's events. The constructor therefore relies on
 * InitializeComponents having filled `_favoritesIcon` before the body runs; a null field there
 * would throw.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    [SceneResource("MachineBadges/sceneFavoritesIndication.object", ScreenConstructor.SharedCM, SceneVersion.V11)]
    public class FavoriteButtonView : UIControlV3
    {
        public WidgetNode _favoritesIcon;
        public ControlNode _favoritesIndicationContainer;

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action OnFavoritesButtonClicked = () => { };
        public event Action<HoverEvent> OnFavButtonHover = e => { };

        public FavoriteButtonView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            // The click event is raised only for touch events, and the hover event only for hover
            // events; other event types on the node are passed to FilterEvent and not forwarded.
            _favoritesIcon.TouchEvent += (w, e) => e.FilterEvent<TouchEvent>(OnFavoritesButtonClicked);
            _favoritesIcon.EventOccured += (w, e) => e.FilterEvent<HoverEvent>(OnFavButtonHover);
        }

        /// <summary>
        /// The string is the event name sent to the node's state machine, so it has to match an
        /// event defined in the scene.
        /// </summary>
        public void FavoritesIcon_FavoritesIndicationHide()
        {
            _favoritesIcon.PostStateMachineEvent("FavoritesIndicationHide");
        }

        public void FavoritesIcon_FavoritesIndicationShow()
        {
            _favoritesIcon.PostStateMachineEvent("FavoritesIndicationShow");
        }

        public void FavoritesIcon_FavoritesIndicationFadeOut()
        {
            _favoritesIcon.PostStateMachineEvent("FavoritesIndicationFadeOut");
        }

        public void FavoritesIndicationContainer_AddShow()
        {
            _favoritesIndicationContainer.PostStateMachineEvent("AddShow");
        }

        public void FavoritesIndicationContainer_AddedAnimShow()
        {
            _favoritesIndicationContainer.PostStateMachineEvent("AddedAnimShow");
        }

        public void FavoritesIndicationContainer_AddedShow()
        {
            _favoritesIndicationContainer.PostStateMachineEvent("AddedShow");
        }

        public void FavoritesIndicationContainer_RemovedShow()
        {
            _favoritesIndicationContainer.PostStateMachineEvent("RemovedShow");
        }

        protected override void InitializeComponents()
        {
            _favoritesIcon = _sceneObject.FindById<WidgetNode>("FavoritesIcon");
            // The container is looked up under the icon node rather than the scene root, so it
            // must be a descendant of FavoritesIcon.
            _favoritesIndicationContainer = _favoritesIcon.FindById<ControlNode>("FavoritesIndicationContainer");
            // Both fields are assigned before the base call.
            base.InitializeComponents();
        }
    }
}
