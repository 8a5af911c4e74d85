namespace ReelsEngine.BaseGame.States { }
