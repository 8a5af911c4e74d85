using System.Linq;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps {
    internal class MapActivity : IMapActivity {
        private readonly int _coinsCollectionProgress;

        public MapActivity(int coinsCollectionProgress) {
            _coinsCollectionProgress = coinsCollectionProgress;
        }

        /// <returns>ID активной карты</returns>
        public int GetActiveMap(SpinResponseEx current, int[] potsProgressiveIds) {
            //Карта является активной тогда, когда прогрессив на спине еще не выигран, то есть нет триггера JUST_FILLED на этом прогрессиве
            foreach (var potProgressiveId in potsProgressiveIds) {
                if (!current.Progressive.IsProgressiveFilled(potProgressiveId)) {
                    return potProgressiveId;
                }
            }

            //Не будет работать для Volcanic Riches с новой механикой карт. JackpotAndTheBeanstalk, старая механика карт не подходит. 
            //Ну и для FJ работать не будет.
            return potsProgressiveIds.Last();
        }

        /// <returns>true - если на спине исполнилось условие для анимации прогресса на картах</returns>
        public bool HasProgressOnMaps(SpinResponseEx current) {
            return current.Progressive.IsProgressiveJustFinished(_coinsCollectionProgress);
        }
    }
}
