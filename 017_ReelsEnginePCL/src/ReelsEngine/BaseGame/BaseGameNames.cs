global using BaseGame = ReelsEngine.BaseGame;
