/*
 * Turns a web image node's Loaded event into an awaitable bool task. The handler is attached
 * through TaskUtils.FromEvent before the timeout and URL are set, so a load triggered by setting
 * Url is still observed, and the handler is detached again through the second delegate.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.UI.Controls.V3;

namespace SYDENOR.Common.Utils
{
    public static class WebImageExtensions
    {
        public static Task<bool> LoadImageAsync(this WebImageNode o, string url, TimeSpan httpTimeOut = default(TimeSpan))
        {
            var task = TaskUtils.FromEvent<bool>(handler =>
            {
                o.Loaded += handler;
            }, handler =>
            {
                o.Loaded -= handler;
            });

            o.SetHttpTimeout(httpTimeOut);
            o.Url = url;

            return task;

        }
    }
}
