namespace Evtero.IO { }
