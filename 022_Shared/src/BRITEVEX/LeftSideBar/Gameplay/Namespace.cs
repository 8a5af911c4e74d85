namespace BRITEVEX.LeftSideBar.Gameplay { }
