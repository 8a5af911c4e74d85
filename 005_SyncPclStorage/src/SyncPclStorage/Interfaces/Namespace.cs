// MiniGame330's FinishPopup imports this namespace but uses none of its types (in this version the storage
// interfaces of this folder, IFile/IDirectory/ISyncStorage, are declared in SyncPclStorage itself); declared for the using directive.
namespace SyncPclStorage.Interfaces
{
}
