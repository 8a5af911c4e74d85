using SYDENOR.Common.UI;
using System.Threading;

namespace BRITEVEX.PuzzleCardGame.API
{
    public interface IPuzzleGameContext
    {
        IViewContext ViewContext { get; }

        /// <summary>
        ///     Основной тип Хироигры. См. HeroGameType -> HIR.UI.HeroGameController.API.Model.dll 
        /// </summary>
        string GameType { get; }

        /// <summary>
        ///     Подтип Хироигры, задается продуктом. Используется для Хироигр одинаковых типов, но с разными настойками 
        /// </summary>
        string GameId { get; }

        /// <summary>
        ///     Источник из которого запустилась ПЗИ.
        /// </summary>
        /// <remarks>Важный параметр который определяет, когда можно активировать ПЗИ</remarks>
        string ActivationSource { get; }

        int HeroGameId { get; }

        CancellationToken StopToken { get; }
    }
}
