/*
 * Deserializes a UserMessageModel from JSON by hand. Top-level fields are read from a JObject, and
 * the nested data object is mapped onto UserMessageData. A packed integer then becomes the ribbon
 * color, after which the display Url and, when unset, the content type are derived. Writing is
 * switched off through CanWrite, so the converter only reads.
 */
namespace BRITEVEX.InApp.API.Model.Converter
{
    using System;
    using System.Reflection;
    using Evtero;
    using Evtero.Ext;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public class UserMessageModelConverter : JsonConverter
    {
        private const string SupportedVideoExtension = ".bik";

        /// <summary>
        /// JObject.Value yields the default for missing keys, so absent numbers read as 0, absent
        /// flags as false and absent strings as null.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var obj = JObject.Load(reader);
            var userMessageModel = new UserMessageModel
            {
                Id = obj.Value<long>("id"),
                ContentType = (MessageContentType)obj.Value<int>("contentType"),
                EventType = obj.Value<int>("event"),
                Expiration = obj.Value<long>("expiration").ToDateTime(),
                Priority = obj.Value<int>("priority"),
                ViewCount = obj.Value<int>("viewCount"),
            };

            JToken data;
            int timer2RibbonColor = 0;
            // Without a data object, Data becomes an empty UserMessageData and timer2RibbonColor
            // stays 0, so the ribbon components are 0, 0, 0.
            if (obj.TryGetValue("data", out data))
            {
                timer2RibbonColor = data.Value<int>("timer2RibbonColor");
                userMessageModel.Data = new UserMessageData
                {
                    Type = (MessageType)data.Value<int>("type"),
                    Action = (MessageAction)data.Value<int>("action"),
                    BadgeType = (MessageBadgeType)data.Value<int>("badge"),
                    Group = data.Value<int>("group"),
                    Rotation = data.Value<int>("rotation"),
                    Url = data.Value<string>("url"),
                    AdaptiveVideoUrl = data.Value<string>("adaptiveVideoUrl"),
                    ActionData = data.Value<string>("actionData"),
                    WithoutCloseButton = data.Value<bool>("withoutCloseButton"),
                    IsTimerEnabled = data.Value<bool>("showTimer"),
                    IsTimerEnabled2 = data.Value<bool>("showTimer2"),
                    FinePrint = data.Value<string>("finePrint"),
                    TimerText = data.Value<string>("timerText"),
                    VersionUpdateNotificationText = data.Value<string>("upgradeVersionText"),
                    VersionUpdateNotificationTimeout = data.Value<int>("showTime"),
                    ImageUrl = data.Value<string>("imageUrl"),
                    PollId = data.Value<string>("pollId"),
                    Background = data.Value<string>("background"),
                    ShowGameIndication = data.Value<bool>("showGameIndication"),
                    BundleId = data.Value<string>("bundleId"),
                    Title = data.Value<string>("title"),
                    ReadMoreText = data.Value<string>("readMoreText"),
                    Link = data.Value<string>("link"),
                    LinkTitle = data.Value<string>("linkTitle"),
                    TosUrl = data.Value<string>("tosUrl"),
                    AssetId = data.Value<string>("assetId")
                };
                // The actions token is turned back into JSON text and parsed as
                // MultipleCtaActionData[]; when it is absent, Data.Actions keeps its default.
                var actionsToken = data.Value<object>("actions");

                if (actionsToken != null)
                {
                    userMessageModel.Data.Actions = JsonConvert.DeserializeObject
                        <MultipleCtaActionData[]>(actionsToken.ToString());
                }
            }
            else
            {
                userMessageModel.Data = new UserMessageData();
            }
            
            // Unpacks bits 16-23, 8-15 and 0-7 as the three components, so 0x12AB34 gives 0x12,
            // 0xAB and 0x34. Masking with 0xFF keeps each value within byte range, so
            // Convert.ToByte does not throw.
            var timer2RibbonColorModel = new Color(Convert.ToByte((timer2RibbonColor >> 16) & 0xFF),
                Convert.ToByte((timer2RibbonColor >> 8) & 0xFF),
                Convert.ToByte(timer2RibbonColor & 0xFF));
            userMessageModel.Data.RibbonColor = timer2RibbonColorModel;

            // Poll content takes its Url from the background field, while every other type takes
            // data.url.
            userMessageModel.Url = userMessageModel.ContentType == MessageContentType.Poll
                ? userMessageModel.Data.Background
                : userMessageModel.Data.Url;
            // When contentType is missing or None, the type is inferred from the Url. A path
            // ending in .bik, in any letter case, means video, and anything else means image. Only
            // AbsolutePath is checked, so a query string after .bik still counts as video. new Uri
            // throws if Url is null or relative.
            var shouldClarifyContentTypeFromUrl = userMessageModel.ContentType == MessageContentType.None;
            if (shouldClarifyContentTypeFromUrl)
            {
                var uri = new Uri(userMessageModel.Url);
                userMessageModel.ContentType = uri.AbsolutePath.EndsWith(SupportedVideoExtension, StringComparison.OrdinalIgnoreCase) ? MessageContentType.Video : MessageContentType.Image;
            }

            return userMessageModel;
        }
                
        /// <summary>
        /// IsSubclassOf excludes the type itself, so this matches types derived from
        /// UserMessageModel but not UserMessageModel.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType.GetTypeInfo().IsSubclassOf(typeof(UserMessageModel));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning false makes Json.NET serialize values its default way instead of calling
        /// WriteJson.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }
    }
}
