// BRITEVEX.Shared.Analytics.EventStreaming.Messages: GiftSharingManager imports it but takes no type from it. Declared so the import resolves.
namespace BRITEVEX.Shared.Analytics.EventStreaming.Messages { }
