global using SpriteFrameSheet = Evtero.Sprite.SpriteFrameSheet;
