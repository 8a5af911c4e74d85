// Imported (with `using`) by LeftPanelFeatureController, LeftPanelController and GetLeftSidePanelRequest, which take no
// type from it in this version (the left side bar's contract, ILeftSidePanel, is BRITEVEX.LeftSideBar's): declared so the import resolves.
namespace BRITEVEX.LeftSideBar.Gameplay { }
