using Evtero;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.MVC;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    /// <summary>
    /// Scroll-list separator that sizes itself to each data item's width and shows one of three
    /// visual modes. The constructor records the scene's original size so that the height stays
    /// fixed while SetData changes only the width. It also relies on _separatorTypes already being
    /// assigned by InitializeComponents when the base constructor returns. The mode is chosen in
    /// priority order: new-game indicator, then classic room, else the first mode.
    /// </summary>
    [SceneResource("MachineBadges/sceneGameRoomSeparator.object", ScreenConstructor.Default)]
    [RemoteSceneResource("MachineIcons/sceneGameRoomSeparator.object",ScreenConstructor.Default)]
    public class RoomDivider : ScrollSceneItem, IDataView<PageSeparatorData>
    {
        #region Fields
        private Size _size;
        /// <summary>
        /// The owner sets this before SetData; it is checked only when the item is not a new-game
        /// indicator.
        /// </summary>
        public bool InClassicRoom;
        #endregion
        #region Children Properties

        protected SceneObject _separatorTypes;

        #endregion

        public RoomDivider(SceneObject sceneObject)
            : base(sceneObject)
        {
            // Saved so that SetData reuses the original height; reading the model's size later
            // would return a previously set width.
            _size = sceneObject.Model.Size;
            _separatorTypes.Model.HPositionAlignment = HAlignment.Center;
        }


        /// <summary>
        /// Example: SeparatorWidth 120 with IsNewGameIndicator true gives a 120-wide item at the
        /// original height in ShowSecondMode, whatever InClassicRoom holds.
        /// </summary>
        public void SetData(PageSeparatorData model, int tag)
        {
            _sceneObject.Model.Size = new Size(model.SeparatorWidth, _size.Height);
            if (model.IsNewGameIndicator)
            {
                SeparatorTypes_ShowSecondMode();
                return;
            }
            if(InClassicRoom)
            {
                SeparatorTypes_ShowClassicRoomMode();
                return;
            }
            SeparatorTypes_ShowFirstMode();
         }
		

		
        public void SeparatorTypes_ShowClassicRoomMode()
        {
            _separatorTypes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowClassicRoomMode"));

        }

        public void SeparatorTypes_ShowFirstMode()
        {
            _separatorTypes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFirstMode"));

        }

        public void SeparatorTypes_ShowSecondMode()
        {
            _separatorTypes.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSecondMode"));

        }
        protected override void InitializeComponents()
		{
			_separatorTypes = _sceneObject.FindById<SceneObject>("SeparatorTypes");
            
			base.InitializeComponents();
		}
    }
}
