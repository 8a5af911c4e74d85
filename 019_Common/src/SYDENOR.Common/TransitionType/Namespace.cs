namespace SYDENOR.Common.TransitionType { }
