// Core.Utils.TaskUtils is also called by the name Evtero.Ext.TaskUtils (files that import Evtero.Ext, or both
// namespaces): one class serves both names.
global using TaskUtils = Core.Utils.TaskUtils;
