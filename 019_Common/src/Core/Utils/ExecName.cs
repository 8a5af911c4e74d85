// Older callers (those importing Core.Utils, where another version kept it: the Lucy scratch card requestor, the slot club
// data service, the remote assets configuration controller) name the execution block builder without importing
// SYDENOR.Common.Utils; the built one is SYDENOR.Common.Utils.Exec: one class, under both names.
global using Exec = SYDENOR.Common.Utils.Exec;
