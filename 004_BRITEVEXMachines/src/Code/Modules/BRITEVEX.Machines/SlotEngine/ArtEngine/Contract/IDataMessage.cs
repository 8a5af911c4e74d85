/*
 * Popup event info that also exposes typed values looked up by string key.
 */
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Contract
{
    public interface IDataMessage : IShowPopupEventInfo
    {
        bool TryGetMessage<T>(string key, out T value);
        T GetMessage<T>(string key);
    }
}
