// BRITEVEX.Shared.Social.Requests: GiftSharingManager imports it but takes no type from it. Declared so the import resolves.
namespace BRITEVEX.Shared.Social.Requests { }
