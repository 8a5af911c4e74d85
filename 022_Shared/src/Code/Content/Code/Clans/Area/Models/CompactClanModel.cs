/*
 * Small clan summary of members, name, id and logo. Empty, ClanNotFound and WithError hold
 * identical contents, so IsClanNotFound and HaveError tell them apart by reference through ==,
 * which this class does not overload.
 */
using Core.Utils;

namespace BRITEVEX.Clans.API.Model
{
    public class CompactClanModel
    {
        public ClanUserModel[] Users { get; }
        public readonly string Name;
        public readonly string Id;
        public readonly ClanLogo ClanLogo;

        /// <summary>
        /// Stores the caller's array reference, not a copy, so later changes to that array show
        /// through Users.
        /// </summary>
        public CompactClanModel(ClanUserModel[] users, string name, string id, ClanLogo clanLogo)
        {
            Users = users;
            Name = name;
            Id = id;
            ClanLogo = clanLogo;
        }

        public bool IsClanNotFound()
        {
            return this == ClanNotFound;
        }

        public bool HaveError()
        {
            return this == WithError;
        }
        
        public static readonly CompactClanModel Empty = new CompactClanModel(Array<ClanUserModel>.Empty, string.Empty, string.Empty, ClanLogo.Empty);
        public static readonly CompactClanModel ClanNotFound = new CompactClanModel(Array<ClanUserModel>.Empty, string.Empty, string.Empty, ClanLogo.Empty);
        public static readonly CompactClanModel WithError = new CompactClanModel(Array<ClanUserModel>.Empty, string.Empty, string.Empty, ClanLogo.Empty);
    }
}
