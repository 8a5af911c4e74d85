/*
 * Provides request executors with a helper that reports whether a bonus-game or minigame request
 * did not end normally, writing a trace line for each flagged state.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using EventBus;
using BRITEVEX.Machines.Networking.Common;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class BaseRequestExec : BaseExec
    {
        #region Constructors

       
        /// <summary>
        /// Passes no resource manager and forwards the optional event bus to BaseExec.
        /// </summary>
        public BaseRequestExec(IEventBusService publisher = null) : base(null, publisher)
        {

        }

        #endregion

        /// <summary>
        /// Проверяет, была ли отменена выдача бонусной игры
        /// </summary>
        /// <param name="clickItem">Выбранная иконка</param>
        /// <param name="requestTask">Задача ответа в promise</param>
        /// <param name="gameId">Уникальный номер игрового экрана</param>
        /// <returns>True - состояние отмены подтверждено</returns>
        protected bool LogCancelled(int clickItem, MachinesRequestResult<GameNRE.Model.CommonResponse> requestTask, int gameId, MachinesRequestResult<Networking.Model.SpinMiniGameWinResponse> requestTaskMG = null)
        {
            // Every check runs, so one call can log several lines; the result is true if any
            // passed request is cancelled or invalid.
            bool isTtaskCanceled = false;
            // Null requests are skipped, so passing only requestTaskMG checks just the minigame
            // request; with both null the result is false.
            if (requestTask != null && requestTask.IsCancelled)
            {
                LogTrace($"Choosing BonusGame #{clickItem} in game #{gameId} was cancelled");
                isTtaskCanceled = true;
            }

            if (requestTask != null && requestTask.IsInvalid)
            {
                LogTrace($"BonusGame has choosen in game #{gameId} successfully");
                isTtaskCanceled = true;
            }

            if (requestTaskMG != null && requestTaskMG.IsCancelled)
            {
                LogTrace($"Choosing MiniGame #{clickItem} in game #{gameId} was cancelled");
                isTtaskCanceled = true;
            }

            if (requestTaskMG != null && requestTaskMG.IsInvalid)
            {
                LogTrace($"MiniGame has choosen in game #{gameId} successfully");
                isTtaskCanceled = true;
            }

            return isTtaskCanceled;
        }
    }
}
