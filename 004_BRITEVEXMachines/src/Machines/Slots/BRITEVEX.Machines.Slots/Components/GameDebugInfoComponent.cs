/*
 * Shows a debug line with the slot scene height and, when known, the game's package size in
 * megabytes. On start the line is added as a critical "invalid scene structure" warning, and it is
 * rewritten as info text only when the root scene has components. Stop and dispose remove the line
 * and clear the field, so a later start adds a fresh line.
 */
using SYDENOR.Common.DebugInfo;
using BRITEVEX.Shared.Machines.Logic;
using RemoteResources;
using Evtero.Scene;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>
    /// Общий компонент для управления отладочной информацией игры. 
    /// Выводит высоту сцены слота и размер пакета игры.
    /// </summary>
    internal class GameDebugInfoComponent : SlotComponentBase
    {
        private IDebugDisplay _debugDisplay;
        private readonly IRemoteResourceManager<int, RemoteResource> _manager;
        private DebugLine _staticDebugLine;

        public GameDebugInfoComponent(IDebugDisplay debugDisplay, IRemoteResourceManager<int, RemoteResource> manager)
        {
            _debugDisplay = debugDisplay;
            _manager = manager;
        }

        protected override void OnStart()
        {
            RegisterSlotResolution();
        }

        protected override void OnStop()
        {
            UnregisterSlotResolution();
        }

        protected void RegisterSlotResolution()
        {
            if (_staticDebugLine == null)
            {
                // The line begins as a critical warning, so it stays visible in that color
                // whenever the scene check below fails.
                _staticDebugLine = new DebugLine(5, "Invalid scene structure!", DebugLine.DebugColors.CriticalColor);
                _debugDisplay.AddLine(_staticDebugLine);
            }

            var root = GameEnvironment.RootScene;
            if (root != null && root.Components != null && root.Components.All != null 
                && root.Components.All.Count > 0)
            {
                var fileSize = GetPackageSize();

                // The height shown is taken from the model size of the root's first SceneObject
                // child.
                var slotStart = root.GetFirstChild<SceneObject>();
                var size = slotStart.Model.Size;
                _staticDebugLine.Update(GetResolutionLineString(fileSize, size.Height), DebugLine.DebugColors.InfoColor);
            }
        }

        protected void UnregisterSlotResolution()
        {
            if (_staticDebugLine != null)
            {
                // Clearing the field lets RegisterSlotResolution create and add a new line on the
                // next start.
                _debugDisplay.RemoveLine(_staticDebugLine);
                _staticDebugLine = null;
            }
        }

        protected int GetPackageSize()
        {
            var size = 0;

            // Any exception from the status lookup is swallowed and size stays 0, which
            // GetResolutionLineString then omits.
            try
            {
                if (GameId == 3)
                {
                    // A size of -1 falls into the non-positive branch of GetResolutionLineString,
                    // so only the height is printed.
                    size = -1;
                }
                else
                {
                    size = _manager.GetStatus(GameId, true).Size;
                }
            }
            catch (System.Exception)
            { }

            return size;
        }

        protected string GetResolutionLineString(int fileSize, int resourceHeight)
        {
            string result = null;

            if (fileSize > 0)
            {
                // Bytes are converted to mebibytes, so 3145728 bytes at height 720 gives "Game:
                // h=720, s=3.00M".
                result = string.Format("Game: h={0}, s={1:0.00}M", resourceHeight, fileSize / 1048576.0f);
            }
            else
            {
                result = string.Format("Game: h={0}", resourceHeight);
            }
            return result;
        }

        protected override void OnDispose()
        {
            // The line is removed before the display is nulled, because UnregisterSlotResolution
            // needs the display to remove it.
            UnregisterSlotResolution();

            _debugDisplay = null;
            base.OnDispose();
        }
    }
}
