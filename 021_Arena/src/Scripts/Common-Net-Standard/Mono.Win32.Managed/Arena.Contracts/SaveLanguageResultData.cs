/*
 * Reads the save-language outcome as an int code from the key "SaveLanguageResult". The value must
 * be a boxed int, not null.
 */
using System.Collections.Generic;
using EventBus.Events.Data;

namespace BRITEVEX.Arena.Contracts
{
    public class SaveLanguageResultData : IFastDeserializable
    {
        public int SaveLanguageResult;

        public void Deserialize(IDictionary<string, object> data)
        {
            SaveLanguageResult = (int)data["SaveLanguageResult"];
        }
    }
}
