using System;

namespace SYDENOR.Common.UI
{
    [Flags]
    public enum ScreenConstructor
    {
        None = 0,
        SelfCreatedCM = 1,
        SharedCM = 2,
        Both = SelfCreatedCM | SharedCM
    }
}
