// BRITEVEX.Shared.Gifts.Shop.Cycle: GiftSharingManager imports it but takes no type from it. Declared so the import resolves.
namespace BRITEVEX.Shared.Gifts.Shop.Cycle { }
