/*
 * Reads an image's width and height from its stream header and reports an abnormal-size event when
 * the height is larger than the configured screen resolution height. AnalyzeStream checks for BMP,
 * then JPEG, then PNG, and takes the dimension from the first format that matches. A failure while
 * probing is logged as a warning and leaves the dimension at its empty value. The event is built
 * by the injected provider and sent through the injected event streaming service.
 */
using System;
using System.IO;
using Analytics.Model;
using EventStreaming;
using Evtero;
using SYDENOR.Common.EventStreaming;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Screen;
using XLog;

namespace SYDENOR.Common.Utils
{
    public class AbnormalSizeImageStreamAnalyzer : IImageStreamAnalyzer
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("AbnormalSizeImageStreamAnalyzer");

        private readonly IEventStreaming _eventStreaming;
        private readonly IEventStreamAbnormalImageSizeEventProvider _eventProvider;
        private readonly ScreenSettings _screenSettings;

        public AbnormalSizeImageStreamAnalyzer
        (
            IEventStreaming eventStreaming, 
            IEventStreamAbnormalImageSizeEventProvider eventProvider, 
            ScreenSettings screenSettings
        )
        {
            _eventStreaming = eventStreaming;
            _eventProvider = eventProvider;
            _screenSettings = screenSettings;
        }
      
        public void AnalyzeStream(Stream stream, string url)
        {
            var imageDimension = Size.Empty;

            try
            {
                if (ImageUtils.BmpCompatible(stream))
                {
                    Log.Trace(LogCategory.Network, $"Image \"{url}\" is compatible to .bmp");
                    imageDimension = ImageUtils.GetBmpDimension(stream);
                }
                else if (ImageUtils.JpegCompatible(stream))
                {
                    Log.Trace(LogCategory.Network, $"Image \"{url}\" is compatible to .jpeg and .jpg");
                    imageDimension = ImageUtils.GetJpegDimension(stream);
                }
                else if (ImageUtils.PngCompatible(stream))
                {
                    Log.Trace(LogCategory.Network, $"Image \"{url}\" is compatible to .png");
                    imageDimension = ImageUtils.GetPngDimension(stream);
                }
                else
                {
                    Log.Trace(LogCategory.Network, $"Image \"{url}\" is not compatible to any of formats: .png, .jpg, .jpeg, .bmp");
                }
            }
            catch (Exception exception)
            {
                Log.Warn(LogCategory.Network, $"Can not get dimension of image \"{url}\" error = {exception.Message}");
            }
            finally
            {
                // This runs after success, after failure and for unrecognised formats alike. The
                // caller always gets the stream back at its reset position after the header probes
                // have moved it.
                ImageUtils.ResetImageStreamPosition(stream);
            }

            Log.Trace(LogCategory.Network, $"Start checking abnormal size of image \"{ url }\"  with  height = { imageDimension.Height }, width = { imageDimension.Width }");
            // Only the height is compared, so width never triggers the event. For example, with
            // ResolutionHeight 1080, an image 1081 high sends the event and an image exactly 1080
            // high does not.
            if (imageDimension.Height > _screenSettings.ResolutionHeight)
            {
                Log.Debug(LogCategory.Network, $"Image \"{url}\" has abnormal size Height = { imageDimension.Height }, Width = { imageDimension.Width }");
                // The provider receives height, width and URL, with both numbers converted to
                // strings.
                _eventStreaming.SendEvent(_eventProvider.CreateAbnormalImageSizeEvent(imageDimension.Height.ToString(), imageDimension.Width.ToString(), url));
            }
        }
    }
}
