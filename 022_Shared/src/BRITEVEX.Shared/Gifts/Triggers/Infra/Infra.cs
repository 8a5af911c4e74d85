// Only imported (by SendGiftController); the file uses no type of it.
namespace BRITEVEX.Shared.Gifts.Triggers.Infra {
}
