// Files of a later version name the reels engine's base game from inside BRITEVEX.* namespaces as 'BaseGame.X'
// ('BaseGame.BaseActionPlanBuilder', 'using BaseGame.Config;'), where the engine's namespace stood so that its
// BaseGame was in reach; the built engine's base game is ReelsEngine.BaseGame. This alias joins the two.
global using BaseGame = ReelsEngine.BaseGame;
