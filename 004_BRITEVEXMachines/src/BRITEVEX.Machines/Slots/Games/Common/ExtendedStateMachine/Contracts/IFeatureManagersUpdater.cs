using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts
{
    public interface IFeatureManagersUpdater
    {
        /// <summary>
        /// Обновляет менеджер в зависимости от переданного ответа
        /// сбрасывая все фичи прочтенные из текущего ответа
        /// </summary>
        void Update(SpinResponseEx spinResponse);
        
        void UpdateByMessages(IEnumerable<NreFeaturesTrigger> messages);
    }
}
