namespace BRITEVEX.PuzzleCardGame.API.Events
{
    public static class PuzzleCardGameEventBusEvents
    {
        /// <summary>
        /// Запускает ПЗИ на текущий момент и забирает управление ScreenController-ом.
        /// Рекомендуется возвращать технический экран после окончания.
        /// 
        /// Данный метод старается не запускать ситуации когда нельзя запустить ПЗИ - например, не запускает, если ПЗИ уже запущенна. 
        /// Альтернативный метод ждет пока закончится текущая ПЗИ.
        /// <see cref="ActivateAndStartPuzzleCardGame"/>
        /// 
        /// Требует параметр типа <see cref="IPuzzleGameContext"/>
        /// </summary>
        public const string StartPuzzleCardGame = "StartPuzzleCardGame";

        /// <summary>
        /// Запускает ПЗИ и ждет когда она завершиться. Способная восстановиться игра. 
        /// См. <see cref="StartPuzzleCardGame"/> для более подробного описания.
        /// 
        /// Требует параметр типа <see cref="IPuzzleGameContext"/>
        /// </summary>
        public const string ActivateWithRestorePuzzleGame = "ActivateWithRestorePuzzleGame";

        /// <summary>
        /// Активирует, но не запускает ПЗИ. После успешной активации известен Id игры, который можно передать в <see cref="TryRestorePuzzleCardGame"/> для восстановления игры.
        /// Предназначен для игр в полу-попапах, на стадии когда нужно показать анимацию выпадения Карточек.  
        /// См. <see cref="StartPuzzleCardGame"/> для более подробного описания.
        /// Обязательно нужно использовать ответ <see cref="IPuzzleGameContext"> Т.к. для активированной ПЗИ можно создать только один контекст.
        /// Если нужно два разных контекста, то надо сперва запустить две разных ПЗИ, а потом сделать два отдельных запроса активации. 
        /// </summary>
        /// <remarks>
        /// Для запуска полностью активированной, но не запущенной ПЗИ, нужно сделать запрос <see cref="StartPuzzleCardGame"/> со ссылкой на тот же <see cref="IPuzzleGameContext"> как в данный запрос.
        /// </remarks>
        public const string ActivateAndStartPuzzleCardGame = "ActivateAndStartPuzzleCardGame";

        /// <summary>
        /// Возвращает IDs ПЗИ которые могут быть восстановлены на текущий момент
        /// </summary>
        public const string GetPuzzleCardGameIdsToRestore = "GetPuzzleCardGameIdsToRestore";

        /// <summary>
        /// Пытается восстановить ПЗИ по Id. Id можно получить используя event <see cref="ActivateAndStartPuzzleCardGame"/> или event <see cref="GetPuzzleCardGameIdsToRestore"/>
        /// Данный метод старается не запускать ситуации когда нельзя запустить ПЗИ - например, не запускает, если ПЗИ уже запущенна. 
        /// Альтернативный метод ждет пока закончится текущая ПЗИ.
        /// См. <see cref="ActivateAndStartPuzzleCardGame"/> для более подробного описания.
        /// </summary>
        public const string TryRestorePuzzleCardGame = "TryRestorePuzzleCardGame";
    }
}
