/*
 * Declares the contract that turns a common server response into an array of item info records.
 */
using BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Dtos;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.MiniGames.Common.ItemInfoBuilder.Contracts
{
    public interface IItemInfoBuilder
    {
        ItemInfo[] Build(CommonResponse response);
    }
}
