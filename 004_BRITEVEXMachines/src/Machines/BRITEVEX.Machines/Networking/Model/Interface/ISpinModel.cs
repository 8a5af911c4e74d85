/*
 * Spin state of a response: free spin and gift spin counts and flags, scatter data, and the spin
 * mode before and after, with SpinsTransition naming the change between them. Most flags come in
 * Was and Next forms, one for the spin just played and one for the spin to come. Mode and
 * transition use the SpinsMode and SpinsTransition enums, whose None value 0 is the default.
 */
using BRITEVEX.Machines.Networking.ExtensionModels;
using BRITEVEX.Machines.Networking.Model.Dto;

namespace BRITEVEX.Machines.Networking.Model.Interface
{
    public interface ISpinModel
    {
        bool IsStartGame { get; }


        bool IsFreeSpinsScatterType { get; }

        bool NextSpinWillBeFreeSpin { get; }

        bool WasFreeSpinsLastRound { get; }

        bool WasFreeSpinsFirstRound { get; }

        int FreeSpinsModeId { get; }

        int FreeSpinsMultiplier { get; }

        int TotalFreeSpins { get; }

        int FreeSpinsLeft { get; }
        
        int GiftFreeSpinsLeft { get; }

        bool NextSpinWillBeRandomFreeSpins { get; }

        bool NextSpinWillBeGift { get; }

        bool WasGiftSpinType { get; }
        
        bool NextSpinWillBeRegular { get; }
        /// <summary>
        /// Indicator is it has scatter combination
        ///  </summary>
        bool IsScatter { get; }

        bool NextSpinWillBeFirstFreeSpin { get; }

        bool WereFreeSpinsAdded { get; }
        
        int FreeSpinsWon { get; }

        int RetriggerFreeSpinsWon { get; }

        string ScatterType { get; }

        bool WasFreeSpin { get; }

        bool WasRegularSpin { get; }

        SpinsTransition SpinsTransition { get; }

        SpinsMode PreviousSpinMode { get; }

        SpinsMode NextSpinsMode { get; } 

        /// <summary>
        /// Takes an average total bet id like IAllWinModel.GetTotalBetAmount, but returns an int
        /// rather than a double.
        /// </summary>
        int GetTotalBetSpinAmount(int averageTotalBetId);
    }
}
