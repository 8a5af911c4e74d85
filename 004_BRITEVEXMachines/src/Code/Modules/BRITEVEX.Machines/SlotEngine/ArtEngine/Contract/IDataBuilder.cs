/*
 * Stores values by key and takes bonus and minigame click responses as plain objects.
 */
namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Contract
{
    public interface IDataBuilder
    {
        void Save(string key, object value);

        void UpdateBonusResponse(object response);

        void MinigameClickResponse(object response);
    }
}
