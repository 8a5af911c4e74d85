global using DisposableSource = Evtero.Utils.DisposableSource;
