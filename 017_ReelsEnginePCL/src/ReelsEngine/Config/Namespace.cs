namespace ReelsEngine.Config { }
