using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data
{
    public class AnticipationModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly IReadOnlyList<AnticipationEvent> AnticipationEvents;

        /// <summary>
        ///     Оригинальные анситипции поделенные на list'ы
        /// </summary>
        /// <remarks>
        ///     Это оригинальные антиципации полученные из логики апи. В уже готовый AnticipationEvents, который
        ///     совмещенный с данный для всех игорвых полей ,попадают только те данные которые нужны для текущего
        ///     запуска и для каждого при запуске.
        /// 
        ///     Например: имеем 2 игровых поля, в первом выпадает 4 скаттера и мы имеем один запуск на 10 фриспинов, ваторое поле имеет
        /// 4 запуска на 10 фриспинов за каждые 5 скаттеров. В AnticipationEventsOriginList попадут все 4 запуска, а в AnticipationEvents только
        /// при 5-ом скаттере меняем индекс текущего старта.
        /// </remarks>
        public readonly IReadOnlyList<IReadOnlyList<AnticipationEvent>> AnticipationEventsOriginList;

        public AnticipationModelDto(
            IReadOnlyList<AnticipationEvent> anticipationEvents,
            IReadOnlyList<IReadOnlyList<AnticipationEvent>> anticipationEventsOriginList)
        {
            AnticipationEvents = anticipationEvents;
            AnticipationEventsOriginList = anticipationEventsOriginList;
        }
    }
}
