/*
 * Defines an in-app user message in two parts. The model holds the id, priority, expiry and
 * runtime presentation settings, and a UserMessageData holds the content and action fields.
 * UserMessageModelConverter handles reading and writing the model as JSON. Several model
 * properties just forward to Data.
 */
using System;
using Core.Json;
using Evtero;
using Evtero.Scene.V3;
using Newtonsoft.Json;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.InApp.API.Model.Converter;

namespace BRITEVEX.InApp.API.Model
{
    [JsonConverter(typeof(UserMessageModelConverter))]
    public class UserMessageModel : IBannerModel
    {
        /// <summary>
        /// Shared placeholder whose Data is UserMessageData.Empty rather than null, so forwarding
        /// properties such as Rotation and ActionData can still be read on it.
        /// </summary>
        public static readonly UserMessageModel Empty = new UserMessageModel { Data = UserMessageData.Empty };
        public long Id;
        public MessageContentType ContentType;
        public int EventType;
        public DateTime Expiration;
        public int Priority;
        public UserMessageData Data;

        public string Url;
        public string ActionData
        {
            // Needs Data to be set: with a null Data, this getter and Rotation throw
            // NullReferenceException.
            get { return Data.ActionData; }
        }

        public bool IsFromInapp;
        public int AutoCloseTimeInMilliseconds;
        public IViewContext ViewContext;

        public int Rotation
        {
            get { return Data.Rotation; }
        }

        public bool IsTimerEnabled
        {
            // Checks Data for null and returns false in that case.
            get { return Data != null && Data.IsTimerEnabled; }
        }

        public IShowingBehavior<AbstractNode> ShowingBehaviour;
        public IOverlayFactory OverlayFactory;

        public int ViewCount;

        public DateTime ExpirationDate
        {
            get { return Expiration; }
        }
    }

    public class UserMessageData
    {
        /// <summary>
        /// Shared default instance with every field at its type default. Because it is one object
        /// with public fields, changing it affects every holder, including UserMessageModel.Empty.
        /// </summary>
        public static readonly UserMessageData Empty = new UserMessageData();
        public MessageType Type;
        public MessageAction Action;
        public MessageBadgeType BadgeType;
        public int Group;
        public int Rotation;
        public string Url;
        public string AdaptiveVideoUrl;
        public string ActionData;
        public MultipleCtaActionData[] Actions;
        public bool WithoutCloseButton;
        public bool IsTimerEnabled;
        public bool IsTimerEnabled2;
        public Color RibbonColor;
        public string FinePrint;
        public string TimerText;
        public string VersionUpdateNotificationText;
        public int VersionUpdateNotificationTimeout;
        public string ImageUrl;
        public string PollId;
        public string Background;
        public bool ShowGameIndication;
        public string BundleId;
        public string Title;
        public string ReadMoreText;
        public string Link;
        public string LinkTitle;
        public string TosUrl;
        public string AssetId;
    }
}
