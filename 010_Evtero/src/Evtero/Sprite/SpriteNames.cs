// SpriteFrameSheet lives in Evtero.Sprite (newer engine layout) and is used under Evtero.Graphics as well
// (older layout): both namespaces name the same class.
global using SpriteFrameSheet = Evtero.Sprite.SpriteFrameSheet;
