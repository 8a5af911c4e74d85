// Imported (with `using`) by PaytablePopup and CelticShoresPaytablePopup, which take no type from it (their scene
// attribute is BRITEVEX.Machines.UI.MachinesSceneResourceAttribute): declared so the import resolves.
namespace BRITEVEX.Machines.Slots.Components.Attributes { }
