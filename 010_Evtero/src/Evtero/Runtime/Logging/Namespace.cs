namespace Evtero.Runtime.Logging
{
    // Imported by the machines' resource actions (ResourceReferenceActions, DisposeResourceAction), which use no type of it.
}
