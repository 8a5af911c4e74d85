global using TaskUtils = Core.Utils.TaskUtils;
