// SYDENOR.Common.UI.Controls.V3.TextAlign: PaymentPageTemplateBenefitsHolderView names it in a using alias and uses nothing of it. Declared so that alias resolves.
namespace SYDENOR.Common.UI.Controls.V3.TextAlign { }
