// DisposableSource lives in Evtero.Utils and is used under Evtero as well (callers import either
// namespace): both name the same class.
global using DisposableSource = Evtero.Utils.DisposableSource;
