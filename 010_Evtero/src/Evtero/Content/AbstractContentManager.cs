global using AbstractContentManager = Evtero.Content.ContentManager;
