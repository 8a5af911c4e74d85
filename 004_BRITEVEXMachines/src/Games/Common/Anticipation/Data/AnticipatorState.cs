using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data
{
    /// <summary>
    ///     Состояние антиципатора
    /// </summary>
    public class AnticipatorState
    {
        /// <summary>
        ///     Не определено
        /// </summary>
        /// <remarks>
        ///     Данное значени может быть передано только в тех полях, которык имеют int.
        /// Данное парамеетри после создания не должон был иметь это значени и должен был быть
        /// проинициализирован
        /// </remarks>
        public const int None = -1;

        public int AnticipatorId;
        public int GameFieldIndex;
        public int ReelIndex;
        public int Speed;
        public int Background;
        public int Highlight;
        public int Foreground;
        public int AdditionalTimeInContinuous;
        public int AnticipationAccelerateTime;

        /// <summary>
        ///     Sound on reel stop.
        /// </summary>
        public int SoundStopReel;

        /// <summary>
        ///     Anim on reel stop.
        /// </summary>
        public int StoppedIconAnim;

        /// <summary>
        ///     Sounc on start reel
        /// </summary>
        public int Sound;

        // Инфо о серии в которой уже было(в данной и в прошлых позиция) выпадение иконок данного антиципатора
        // данные информация заполняеться слоями расчета, далие хранить данную информацию нет смысла - ее можно
        // отослать в парсинг(AnticipationParser), где будут посчитаны стейты, но далее в логике и представлении
        // она не фигурирует.
        public LowLevelDto LowLevelData;

        public ReelLinePositionIconInfo[] FeaturedIconInfos;

        public AnticipatorState()
        {
            Background = None;
            Highlight = None;
            Foreground = None;

            Speed = None;

            Sound = None;

            AdditionalTimeInContinuous = None;
            SoundStopReel = None;
            StoppedIconAnim = None;

            AnticipationAccelerateTime = None;
        }

        public AnticipatorState Clone()
        {
            var clone = new AnticipatorState
            {
                AnticipatorId = AnticipatorId,
                GameFieldIndex = GameFieldIndex,
                ReelIndex = ReelIndex,
                Speed = Speed,
                Background = Background,
                Highlight = Highlight,
                Foreground = Foreground,
                AdditionalTimeInContinuous = AdditionalTimeInContinuous,
                AnticipationAccelerateTime = AnticipationAccelerateTime,
                SoundStopReel = SoundStopReel,
                StoppedIconAnim = StoppedIconAnim,
                Sound = Sound,
                LowLevelData = LowLevelData?.Clone(),
                FeaturedIconInfos = (ReelLinePositionIconInfo[])FeaturedIconInfos?.Clone()
            };

            return clone;
        }
    }
}
