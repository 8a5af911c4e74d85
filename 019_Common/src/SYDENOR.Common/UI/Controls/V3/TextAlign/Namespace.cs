namespace SYDENOR.Common.UI.Controls.V3.TextAlign { }
