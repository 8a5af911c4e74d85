// Only imported (by CollectLimitPopup, GenericInfoPopup, ...); the files use no type of it.
namespace BRITEVEX.Shared.Common.View {
}
