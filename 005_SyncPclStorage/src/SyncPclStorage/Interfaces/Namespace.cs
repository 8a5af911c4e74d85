namespace SyncPclStorage.Interfaces
{
}
