/*
 * Result returned to whoever requested a bonus free spin. It says whether the spin finished
 * without error and otherwise gives the error name. It is serialized under keys equal to the field
 * names.
 */
namespace BRITEVEX.Machines.Slots.Components.StartBonusFreeSpin.Dto
{
    #region

    using System.Collections.Generic;
    using global::EventBus.Events.Data;

    #endregion

    public class BonusFreeSpinStatus : IFastSerializable
    {
        public bool FinishCorrectly;

        public string ErrorMessage;

        public IDictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
                   {
                           { "FinishCorrectly", this.FinishCorrectly },
                           { "ErrorMessage", this.ErrorMessage }
                   };
        }
    }
}
