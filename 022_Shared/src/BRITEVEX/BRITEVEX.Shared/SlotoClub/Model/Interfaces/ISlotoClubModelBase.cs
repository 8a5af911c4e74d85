/*
 * State shared by the club data and message models: two UpdateData inputs, in-club and bonus-mode
 * flags, and a first-time flag together with ResetFirstTimeInClub.
 */
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.Model.Interfaces
{
    public interface ISlotoClubModelBase
    {
        void UpdateData(SlotoClubDataDto slotoClubData);
        void UpdateData(SlotoClubProgressMessage slotoClubData);

        bool InClub { get; }

        bool IsBonusMode { get; }

        bool IsFirstTimeInClub { get; }

        void ResetFirstTimeInClub();
    }
}
