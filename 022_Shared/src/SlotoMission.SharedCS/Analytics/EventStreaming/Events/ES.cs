/*
 * Builds EventStreamEvent analytics records from typed arguments. Each public factory fixes an
 * upper-case event type and passes an alternating key, value list to Create. Create pairs that
 * list into string fields in call order and converts each value through Format. Event is the only
 * factory that skips Create and sets no Fields. All members are static and hold no state, so calls
 * can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRITEVEX.Analytics.EventStreaming.Events
{
    public static class ES
    {
        /// <summary>
        /// Emits ABNORMAL_IMAGE_SIZE with height, width and url in that order; for example (480,
        /// 640, null) yields height "480", width "640" and url as an empty string.
        /// </summary>
        public static EventStreamEvent AbnormalImageSizeEvent(object height, object width, object url)
        {
            return Create("ABNORMAL_IMAGE_SIZE", "height", height, "width", width, "url", url);
        }

        /// <summary>
        /// action goes through Format as an object, while the start timestamp and duration arrive
        /// already as strings and are stored as given, with null becoming empty.
        /// </summary>
        public static EventStreamEvent ApplicationLoadingStepEvent(object action, string startTimeStamp, string durationMs)
        {
            return Create("APPLICATION_LOADING_STEP", "action", action, "start_time_stamp", startTimeStamp, "duration_ms", durationMs);
        }

        /// <summary>
        /// Single-field event; the appsflyer_id value is formatted with the invariant culture, so a
        /// null id is recorded as an empty string.
        /// </summary>
        public static EventStreamEvent AppsflyerIdCollectedEvent(object appsflyerId)
        {
            return Create("APPSFLYER_ID_COLLECTED", "appsflyer_id", appsflyerId);
        }

        /// <summary>
        /// Records only the error string under the key error; a null error is stored as an empty
        /// string.
        /// </summary>
        public static EventStreamEvent AppsflyerIdCollectingErrorEvent(string error)
        {
            return Create("APPSFLYER_ID_COLLECTING_ERROR", "error", error);
        }

        /// <summary>
        /// Three object values keyed assets_file_name, version and assets_map_url, each converted
        /// by Format.
        /// </summary>
        public static EventStreamEvent AssetsMapDownloadedEvent(object assetsFileName, object version, object assetsMapUrl)
        {
            return Create("ASSETS_MAP_DOWNLOADED", "assets_file_name", assetsFileName, "version", version, "assets_map_url", assetsMapUrl);
        }

        /// <summary>
        /// ASSETS_MAP_ERROR and ASSETS_MAP_INVALID share one key layout of package, version, url
        /// and error; only the event type string differs.
        /// </summary>
        public static EventStreamEvent AssetsMapErrorEvent(object package, object version, object url, string error)
        {
            return Create("ASSETS_MAP_ERROR", "package", package, "version", version, "url", url, "error", error);
        }

        public static EventStreamEvent AssetsMapInvalidEvent(object package, object version, object url, string error)
        {
            return Create("ASSETS_MAP_INVALID", "package", package, "version", version, "url", url, "error", error);
        }

        /// <summary>
        /// Extends the ASSETS_MAP_ERROR layout with a path key placed between url and error, giving
        /// five fields.
        /// </summary>
        public static EventStreamEvent AssetsStartDownloadErrorEvent(object package, object version, object url, object path, string error)
        {
            return Create("ASSETS_START_DOWNLOAD_ERROR", "package", package, "version", version, "url", url, "path", path, "error", error);
        }

        /// <summary>
        /// The spin counts come in as strings and are stored as given; spins_finish_reason is the
        /// last of the four fields.
        /// </summary>
        public static EventStreamEvent AutoSpinEndedEvent(string machineId, string spinsSelected, string spinsDone, string spinsFinishReason)
        {
            return Create("AUTO_SPIN_ENDED", "machine_id", machineId, "spins_selected", spinsSelected, "spins_done", spinsDone, "spins_finish_reason", spinsFinishReason);
        }

        /// <summary>
        /// Two fields only, machine_id and spins_selected, which are also the first two keys of
        /// AUTO_SPIN_ENDED.
        /// </summary>
        public static EventStreamEvent AutoSpinStartedEvent(string machineId, string spinsSelected)
        {
            return Create("AUTO_SPIN_STARTED", "machine_id", machineId, "spins_selected", spinsSelected);
        }

        /// <summary>
        /// All four values are objects, so balances 1000 and 950.5 with delta 49.5 format as
        /// "1000", "950.5" and "49.5" whatever the device culture.
        /// </summary>
        public static EventStreamEvent BalanceDesyncEvent(object currentBalance, object realBalance, object delta, object machineId)
        {
            return Create("BALANCE_DESYNC", "current_balance", currentBalance, "real_balance", realBalance, "delta", delta, "machine_id", machineId);
        }

        /// <summary>
        /// BONUS_COLLECTION_CLICK, BONUS_COLLECTION_GIFT_BACK_CLICK, BONUS_COLLECTION_SUCCESS and
        /// BONUS_SEND_GIFT each carry only bonus_type_id; the fail event below adds error_code.
        /// </summary>
        public static EventStreamEvent BonusCollectionClickEvent(string bonusTypeId)
        {
            return Create("BONUS_COLLECTION_CLICK", "bonus_type_id", bonusTypeId);
        }

        /// <summary>
        /// Adds error_code after bonus_type_id; both are strings, which Format returns unchanged.
        /// </summary>
        public static EventStreamEvent BonusCollectionFailEvent(string bonusTypeId, string errorCode)
        {
            return Create("BONUS_COLLECTION_FAIL", "bonus_type_id", bonusTypeId, "error_code", errorCode);
        }

        public static EventStreamEvent BonusCollectionGiftBackClickEvent(string bonusTypeId)
        {
            return Create("BONUS_COLLECTION_GIFT_BACK_CLICK", "bonus_type_id", bonusTypeId);
        }

        public static EventStreamEvent BonusCollectionSuccessEvent(string bonusTypeId)
        {
            return Create("BONUS_COLLECTION_SUCCESS", "bonus_type_id", bonusTypeId);
        }

        public static EventStreamEvent BonusSendGiftEvent(string bonusTypeId)
        {
            return Create("BONUS_SEND_GIFT", "bonus_type_id", bonusTypeId);
        }

        /// <summary>
        /// log is formatted through Convert.ToString, so a non-string object is recorded through
        /// its IConvertible, IFormattable or plain ToString conversion.
        /// </summary>
        public static EventStreamEvent BonusServiceRequestErrorEvent(object log)
        {
            return Create("BONUS_SERVICE_REQUEST_ERROR", "log", log);
        }

        /// <summary>
        /// The two tag states are objects and gift_count is a string; the field order follows the
        /// argument order.
        /// </summary>
        public static EventStreamEvent BottomPanelGiftIconClickEvent(object couponTagState, object specialTagState, string giftCount)
        {
            return Create("BOTTOM_PANEL_GIFT_ICON_CLICK", "coupon_tag_state", couponTagState, "special_tag_state", specialTagState, "gift_count", giftCount);
        }

        /// <summary>
        /// GCP_ICON_READY and GCP_ICON_CLICKED share the keys gift_count and first_run, both passed
        /// in as strings.
        /// </summary>
        public static EventStreamEvent GcpIconReadyEvent(string giftCount, string firstRun)
        {
            return Create("GCP_ICON_READY", "gift_count", giftCount, "first_run", firstRun);
        }

        public static EventStreamEvent GcpIconClickedEvent(string giftCount, string firstRun)
        {
            return Create("GCP_ICON_CLICKED", "gift_count", giftCount, "first_run", firstRun);
        }

        public static EventStreamEvent BottomPanelIconClickedEvent(string featureIcon)
        {
            return Create("BOTTOM_PANEL_ICON_CLICKED", "feature_icon", featureIcon);
        }

        /// <summary>
        /// Mixes string and object values; density and aspect_ratio are objects, so a double such
        /// as 2.625 is written "2.625" regardless of locale.
        /// </summary>
        public static EventStreamEvent ClientInstallEvent(string deviceModel, string width, string height, object density, object aspectRatio)
        {
            return Create("CLIENT_INSTALL", "device_model", deviceModel, "width", width, "height", height, "density", density, "aspect_ratio", aspectRatio);
        }

        /// <summary>
        /// CLOSE_INTRO_VIDEO and START_INTRO_VIDEO both take a preformatted timestamp string under
        /// the key timestamp.
        /// </summary>
        public static EventStreamEvent CloseIntroVideoEvent(string timestamp)
        {
            return Create("CLOSE_INTRO_VIDEO", "timestamp", timestamp);
        }

        /// <summary>
        /// The event type is spelled CLUB_PASS_EXPAIRED_COLLECT exactly as it stands; renaming it
        /// changes the emitted type string.
        /// </summary>
        public static EventStreamEvent ClubPassExpairedCollectEvent(string turnedClubPoints, string turnedCoins)
        {
            return Create("CLUB_PASS_EXPAIRED_COLLECT", "turned_club_points", turnedClubPoints, "turned_coins", turnedCoins);
        }

        /// <summary>
        /// Same EXPAIRED spelling; here the keys are club_points and coins rather than the turned_
        /// prefixed keys of the collect event.
        /// </summary>
        public static EventStreamEvent ClubPassExpairedResponseEvent(string clubPoints, string coins)
        {
            return Create("CLUB_PASS_EXPAIRED_RESPONSE", "club_points", clubPoints, "coins", coins);
        }

        /// <summary>
        /// Eight fields; status_code and http_code are the two keys this adds to the
        /// COLLECT_MEGA_BONUS layout.
        /// </summary>
        public static EventStreamEvent CollectMegaBonusErrorEvent(object bonusTypeString, object uri, object query, object time, object response, object bonusIdString, object statusCode, object httpCode)
        {
            return Create("COLLECT_MEGA_BONUS_ERROR", "bonus_type_string", bonusTypeString, "uri", uri, "query", query, "time", time, "response", response, "bonus_id_string", bonusIdString, "status_code", statusCode, "http_code", httpCode);
        }

        /// <summary>
        /// Six object fields in fixed order, bonus_type_string through bonus_id_string, each
        /// formatted with the invariant culture.
        /// </summary>
        public static EventStreamEvent CollectMegaBonusEvent(object bonusTypeString, object uri, object query, object time, object response, object bonusIdString)
        {
            return Create("COLLECT_MEGA_BONUS", "bonus_type_string", bonusTypeString, "uri", uri, "query", query, "time", time, "response", response, "bonus_id_string", bonusIdString);
        }

        /// <summary>
        /// The encoded notification string passes through Format, which leaves string values
        /// unchanged and turns null into an empty field.
        /// </summary>
        public static EventStreamEvent CollectiblesNotificationsFromMessagingEvent(object encodedNotificationString, object requestId)
        {
            return Create("COLLECTIBLES_NOTIFICATIONS_FROM_MESSAGING", "encoded_notification_string", encodedNotificationString, "request_id", requestId);
        }

        /// <summary>
        /// Six fields: payment_provider, fail_reason, price, error_message, receipt and promo_code;
        /// price is already a string, so its formatting is up to the caller.
        /// </summary>
        public static EventStreamEvent CreateTransactionFailedEvent(string paymentProvider, object failReason, string price, object errorMessage, string receipt, object promoCode)
        {
            return Create("CREATE_TRANSACTION_FAILED", "payment_provider", paymentProvider, "fail_reason", failReason, "price", price, "error_message", errorMessage, "receipt", receipt, "promo_code", promoCode);
        }

        /// <summary>
        /// Keeps the CREATE_TRANSACTION_FAILED keys in the first, third, fifth and sixth positions,
        /// with transaction_id and provider_transaction_id in place of the two failure keys.
        /// </summary>
        public static EventStreamEvent CreateTransactionResponseEvent(string paymentProvider, string transactionId, string price, string providerTransactionId, string receipt, object promoCode)
        {
            return Create("CREATE_TRANSACTION_RESPONSE", "payment_provider", paymentProvider, "transaction_id", transactionId, "price", price, "provider_transaction_id", providerTransactionId, "receipt", receipt, "promo_code", promoCode);
        }

        /// <summary>
        /// offer_id is an object, so a numeric id such as 42 is written "42".
        /// </summary>
        public static EventStreamEvent DealClickedEvent(object offerId)
        {
            return Create("DEAL_CLICKED", "offer_id", offerId);
        }

        /// <summary>
        /// The string parameter is stored unchanged under the key count.
        /// </summary>
        public static EventStreamEvent DeleteMachineEndEvent(string count)
        {
            return Create("DELETE_MACHINE_END", "count", count);
        }

        /// <summary>
        /// Fields are delete_reason, machine_name and delete_reason_why in that order; only
        /// machine_name is an object.
        /// </summary>
        public static EventStreamEvent DeleteMachineEvent(string deleteReason, object machineName, string deleteReasonWhy)
        {
            return Create("DELETE_MACHINE", "delete_reason", deleteReason, "machine_name", machineName, "delete_reason_why", deleteReasonWhy);
        }

        /// <summary>
        /// Four object fields; a non-string value such as a list of ABIs goes through
        /// Convert.ToString and records whatever that conversion returns.
        /// </summary>
        public static EventStreamEvent DeviceConfigurationEvent(object ram, object resolution, object installSource, object androidSupportedAbis)
        {
            return Create("DEVICE_CONFIGURATION", "ram", ram, "resolution", resolution, "install_source", installSource, "android_supported_abis", androidSupportedAbis);
        }

        public static EventStreamEvent DrinksOnUsFallbackToPollingEvent(object reason)
        {
            return Create("DRINKS_ON_US_FALLBACK_TO_POLLING", "reason", reason);
        }

        public static EventStreamEvent DynamicConfigLoadedEvent(string source)
        {
            return Create("DYNAMIC_CONFIG_LOADED", "source", source);
        }

        /// <summary>
        /// Generic error record with message, stack_trace, tag and level; stack_trace and tag are
        /// objects formatted through Format.
        /// </summary>
        public static EventStreamEvent ErrorEvent(string message, object stackTrace, object tag, string level)
        {
            return Create("ERROR", "message", message, "stack_trace", stackTrace, "tag", tag, "level", level);
        }

        /// <summary>
        /// Bypasses Create: it constructs the event from its type alone and does not assign Fields
        /// at all.
        /// </summary>
        public static EventStreamEvent Event(string eventType)
        {
            return new EventStreamEvent(eventType);
        }

        /// <summary>
        /// Thirteen fields; action_type, description and transaction_id are objects, and the other
        /// ten are strings stored as given.
        /// </summary>
        public static EventStreamEvent ExtendGiftCardsEvent(string actionGuid, string timestamp, object actionType, object description, string balance, string gemsBought, string gemsFromGiftsBought, string cardsTaken, object transactionId, string gemsCost, string gemsOfferNumber, string cardsLeft, string gemsWorthLeft)
        {
            return Create("EXTEND_GIFT_CARDS", "action_guid", actionGuid, "timestamp", timestamp, "action_type", actionType, "description", description, "balance", balance, "gems_bought", gemsBought, "gems_from_gifts_bought", gemsFromGiftsBought, "cards_taken", cardsTaken, "transaction_id", transactionId, "gems_cost", gemsCost, "gems_offer_number", gemsOfferNumber, "cards_left", cardsLeft, "gems_worth_left", gemsWorthLeft);
        }

        /// <summary>
        /// step, error_message and error_code come as strings; source, granted_permissions and api
        /// are objects, so a permissions collection is recorded by Convert.ToString.
        /// </summary>
        public static EventStreamEvent FacebookLoginEvent(string step, object source, object grantedPermissions, string errorMessage, string errorCode, object api)
        {
            return Create("FACEBOOK_LOGIN", "step", step, "source", source, "granted_permissions", grantedPermissions, "error_message", errorMessage, "error_code", errorCode, "api", api);
        }

        /// <summary>
        /// The fail event carries error as a third object field after video_url and video_type.
        /// </summary>
        public static EventStreamEvent FeatureVideoImpressionFailEvent(object videoUrl, object videoType, object error)
        {
            return Create("FEATURE_VIDEO_IMPRESSION_FAIL", "video_url", videoUrl, "video_type", videoType, "error", error);
        }

        /// <summary>
        /// Two object fields, video_url and video_type; FEATURE_VIDEO_WATCHED keeps these first two
        /// keys and adds three string fields.
        /// </summary>
        public static EventStreamEvent FeatureVideoImpressionSuccessEvent(object videoUrl, object videoType)
        {
            return Create("FEATURE_VIDEO_IMPRESSION_SUCCESS", "video_url", videoUrl, "video_type", videoType);
        }

        public static EventStreamEvent FeatureVideoWatchedEvent(object videoUrl, object videoType, string startWatchTs, string wasTime, string isReachedEnd)
        {
            return Create("FEATURE_VIDEO_WATCHED", "video_url", videoUrl, "video_type", videoType, "start_watch_ts", startWatchTs, "was_time", wasTime, "is_reached_end", isReachedEnd);
        }

        /// <summary>
        /// Keys differ from ASSETS_MAP_DOWNLOADED: resource_version and game_assets_map_url replace
        /// version and assets_map_url.
        /// </summary>
        public static EventStreamEvent GameAssetsMapDownloadedEvent(object assetsFileName, object resourceVersion, object gameAssetsMapUrl)
        {
            return Create("GAME_ASSETS_MAP_DOWNLOADED", "assets_file_name", assetsFileName, "resource_version", resourceVersion, "game_assets_map_url", gameAssetsMapUrl);
        }

        /// <summary>
        /// GAME_ASSETS_MAP_ERROR takes error as a string while GAME_ASSETS_MAP_INVALID takes it as
        /// an object; both store it under error.
        /// </summary>
        public static EventStreamEvent GameAssetsMapErrorEvent(object package, object version, object url, string error)
        {
            return Create("GAME_ASSETS_MAP_ERROR", "package", package, "version", version, "url", url, "error", error);
        }

        public static EventStreamEvent GameAssetsMapInvalidEvent(object package, object version, object url, object error)
        {
            return Create("GAME_ASSETS_MAP_INVALID", "package", package, "version", version, "url", url, "error", error);
        }

        /// <summary>
        /// game_id and dialog_type are objects; game_type and error_code are strings.
        /// </summary>
        public static EventStreamEvent GameFeatureDialogImpressionFailEvent(object gameId, string gameType, object dialogType, string errorCode)
        {
            return Create("GAME_FEATURE_DIALOG_IMPRESSION_FAIL", "game_id", gameId, "game_type", gameType, "dialog_type", dialogType, "error_code", errorCode);
        }

        /// <summary>
        /// Two overloads emit GAME_FEATURE_DIALOG_IMPRESSION_SUCCESS with different key sets: this
        /// one game_screen, feature_type and dialog_type, the next one game_id, game_type,
        /// dialog_type and message_id. Three arguments select this overload and four select the
        /// other.
        /// </summary>
        public static EventStreamEvent GameFeatureDialogImpressionSuccessEvent(string gameScreen, string featureType, string dialogType)
        {
            return Create("GAME_FEATURE_DIALOG_IMPRESSION_SUCCESS", "game_screen", gameScreen, "feature_type", featureType, "dialog_type", dialogType);
        }

        public static EventStreamEvent GameFeatureDialogImpressionSuccessEvent(object gameId, string gameType, object dialogType, object messageId)
        {
            return Create("GAME_FEATURE_DIALOG_IMPRESSION_SUCCESS", "game_id", gameId, "game_type", gameType, "dialog_type", dialogType, "message_id", messageId);
        }

        /// <summary>
        /// Same split for GAME_FEATURE_DIALOG_USER_ACTION: four strings give the game_screen
        /// layout, and five arguments give the game_id layout with message_id appended.
        /// </summary>
        public static EventStreamEvent GameFeatureDialogUserActionEvent(string gameScreen, string featureType, string dialogType, string actionType)
        {
            return Create("GAME_FEATURE_DIALOG_USER_ACTION", "game_screen", gameScreen, "feature_type", featureType, "dialog_type", dialogType, "action_type", actionType);
        }

        public static EventStreamEvent GameFeatureDialogUserActionEvent(object gameId, string gameType, object dialogType, object actionType, object messageId)
        {
            return Create("GAME_FEATURE_DIALOG_USER_ACTION", "game_id", gameId, "game_type", gameType, "dialog_type", dialogType, "action_type", actionType, "message_id", messageId);
        }

        /// <summary>
        /// features_added and features_removed are objects, so collections are recorded through
        /// Convert.ToString.
        /// </summary>
        public static EventStreamEvent GetAvailableFeaturesBackToLobbyEvent(object featuresAdded, object featuresRemoved)
        {
            return Create("GET_AVAILABLE_FEATURES_BACK_TO_LOBBY", "features_added", featuresAdded, "features_removed", featuresRemoved);
        }

        public static EventStreamEvent GetAvailableFeaturesLoginEvent(string features)
        {
            return Create("GET_AVAILABLE_FEATURES_LOGIN", "features", features);
        }

        /// <summary>
        /// GET_MEGA_BONUS_ERROR and SPIN_MEGA_BONUS_ERROR build identical seven-key layouts from
        /// identical parameters; only the event type string differs.
        /// </summary>
        public static EventStreamEvent GetMegaBonusErrorEvent(string bonusType, object uri, object query, object time, object response, object statusCode, object httpCode)
        {
            return Create("GET_MEGA_BONUS_ERROR", "bonus_type", bonusType, "uri", uri, "query", query, "time", time, "response", response, "status_code", statusCode, "http_code", httpCode);
        }

        /// <summary>
        /// GET_MEGA_BONUS and SPIN_MEGA_BONUS share the five keys bonus_type, uri, query, time and
        /// response.
        /// </summary>
        public static EventStreamEvent GetMegaBonusEvent(string bonusType, object uri, object query, object time, object response)
        {
            return Create("GET_MEGA_BONUS", "bonus_type", bonusType, "uri", uri, "query", query, "time", time, "response", response);
        }

        /// <summary>
        /// GET_TRANSACTION_STATUS_RESPONSE and UPDATE_TRANSACTION_RESPONSE build the same seven
        /// keys from the same parameter list.
        /// </summary>
        public static EventStreamEvent GetTransactionStatusResponseEvent(object apiVersion, string extraPaymentType, object productName, object extraTransactionId, object extraTransactionStatus, string isRecovery, string hasTransactionStatusResponse)
        {
            return Create("GET_TRANSACTION_STATUS_RESPONSE", "api_version", apiVersion, "extra_payment_type", extraPaymentType, "product_name", productName, "extra_transaction_id", extraTransactionId, "extra_transaction_status", extraTransactionStatus, "is_recovery", isRecovery, "has_transaction_status_response", hasTransactionStatusResponse);
        }

        /// <summary>
        /// Records secure_guid and guid side by side as two object fields.
        /// </summary>
        public static EventStreamEvent GuidDissimilarKeychainEvent(object secureGuid, object guid)
        {
            return Create("GUID_DISSIMILAR_KEYCHAIN", "secure_guid", secureGuid, "guid", guid);
        }

        /// <summary>
        /// Nine fields starting with action_result; url and action_data are objects and the rest
        /// are strings.
        /// </summary>
        public static EventStreamEvent InAppActionResultEvent(string actionResult, string messageId, object url, string dataType, string contentType, string priority, string dataAction, object actionData, string messageEventType)
        {
            return Create("IN_APP_ACTION_RESULT", "action_result", actionResult, "message_id", messageId, "url", url, "data_type", dataType, "content_type", contentType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType);
        }

        /// <summary>
        /// Two IN_APP_IMPRESSION_FAIL overloads: seven arguments give the base seven keys, and nine
        /// append content_type and mobile_network_type after message_event_type.
        /// </summary>
        public static EventStreamEvent InAppImpressionFailEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType)
        {
            return Create("IN_APP_IMPRESSION_FAIL", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType);
        }

        public static EventStreamEvent InAppImpressionFailEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string mobileNetworkType)
        {
            return Create("IN_APP_IMPRESSION_FAIL", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "mobile_network_type", mobileNetworkType);
        }

        /// <summary>
        /// IN_APP_IMPRESSION_RESULT and IN_APP_IMPRESSION_START take identical parameters and keys,
        /// led by impression_result; only the type differs.
        /// </summary>
        public static EventStreamEvent InAppImpressionResultEvent(string impressionResult, string messageId, object url, string dataType, string contentType, string priority, string dataAction, object actionData, string messageEventType)
        {
            return Create("IN_APP_IMPRESSION_RESULT", "impression_result", impressionResult, "message_id", messageId, "url", url, "data_type", dataType, "content_type", contentType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType);
        }

        /// <summary>
        /// IN_APP_IMPRESSION_ROUND_END and IN_APP_IMPRESSION_ROUND_START each carry one object
        /// field, impression_result.
        /// </summary>
        public static EventStreamEvent InAppImpressionRoundEndEvent(object impression_result)
        {
            return Create("IN_APP_IMPRESSION_ROUND_END", "impression_result", impression_result);
        }

        public static EventStreamEvent InAppImpressionRoundStartEvent(object impression_result)
        {
            return Create("IN_APP_IMPRESSION_ROUND_START", "impression_result", impression_result);
        }

        /// <summary>
        /// Skipped overloads: seven arguments give the base keys, and the eight-argument form
        /// appends content_type last.
        /// </summary>
        public static EventStreamEvent InAppImpressionSkippedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType)
        {
            return Create("IN_APP_IMPRESSION_SKIPPED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType);
        }

        public static EventStreamEvent InAppImpressionSkippedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType)
        {
            return Create("IN_APP_IMPRESSION_SKIPPED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType);
        }

        public static EventStreamEvent InAppImpressionStartEvent(string impressionResult, string messageId, object url, string dataType, string contentType, string priority, string dataAction, object actionData, string messageEventType)
        {
            return Create("IN_APP_IMPRESSION_START", "impression_result", impressionResult, "message_id", messageId, "url", url, "data_type", dataType, "content_type", contentType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType);
        }

        /// <summary>
        /// Success overloads end with next_rotation and next_id; the ten-argument form slots
        /// content_type in just before them.
        /// </summary>
        public static EventStreamEvent InAppImpressionSuccessEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, string nextRotation, string nextId)
        {
            return Create("IN_APP_IMPRESSION_SUCCESS", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "next_rotation", nextRotation, "next_id", nextId);
        }

        public static EventStreamEvent InAppImpressionSuccessEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string nextRotation, string nextId)
        {
            return Create("IN_APP_IMPRESSION_SUCCESS", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "next_rotation", nextRotation, "next_id", nextId);
        }

        /// <summary>
        /// The two IN_APP_USER_ACTION overloads differ in their tail: this one ends with action,
        /// and the other ends with content_type then user_action.
        /// </summary>
        public static EventStreamEvent InAppUserActionEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object action)
        {
            return Create("IN_APP_USER_ACTION", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "action", action);
        }

        public static EventStreamEvent InAppUserActionEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string userAction)
        {
            return Create("IN_APP_USER_ACTION", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "user_action", userAction);
        }

        /// <summary>
        /// query is a string, while url and parameter are objects.
        /// </summary>
        public static EventStreamEvent InitialTrackingEvent(string query, object url, object parameter)
        {
            return Create("INITIAL_TRACKING", "query", query, "url", url, "parameter", parameter);
        }

        /// <summary>
        /// The flag arrives as a string, so the stored text is whatever the caller produced.
        /// </summary>
        public static EventStreamEvent InitialUserLoginModeSelectionEvent(string isPostRegistration)
        {
            return Create("INITIAL_USER_LOGIN_MODE_SELECTION", "is_post_registration", isPostRegistration);
        }

        public static EventStreamEvent InstallationTrackingEvent(string getAllKeys)
        {
            return Create("INSTALLATION_TRACKING", "get_all_keys", getAllKeys);
        }

        public static EventStreamEvent LeftPanelSwitchedEvent(string fromPanel, string toPanel)
        {
            return Create("LEFT_PANEL_SWITCHED", "from_panel", fromPanel, "to_panel", toPanel);
        }

        public static EventStreamEvent LoadingEvent(string step)
        {
            return Create("LOADING", "step", step);
        }

        public static EventStreamEvent LoginCompleteEvent(object loadingType)
        {
            return Create("LOGIN_COMPLETE", "loading_type", loadingType);
        }

        public static EventStreamEvent LoginRequestSentEvent(string socialPlatform)
        {
            return Create("LOGIN_REQUEST_SENT", "social_platform", socialPlatform);
        }

        /// <summary>
        /// Seventeen fields, the longest list in the class; the short keys ch, src, cmp, afp, crt,
        /// p1, p2 and p3 are stored as named, and only credential_type is a string.
        /// </summary>
        public static EventStreamEvent LoginTrackingEvent(object ch, object src, object cmp, object afp, object crt, object p1, object p2, object p3, object link, object linkType, object carrier, object userAgent, object packageSpecificToken, string credentialType, object credentialValue, object appsFlyerId, object appsFlyerSdk)
        {
            return Create("LOGIN_TRACKING", "ch", ch, "src", src, "cmp", cmp, "afp", afp, "crt", crt, "p1", p1, "p2", p2, "p3", p3, "link", link, "link_type", linkType, "carrier", carrier, "user_agent", userAgent, "package_specific_token", packageSpecificToken, "credential_type", credentialType, "credential_value", credentialValue, "apps_flyer_id", appsFlyerId, "apps_flyer_sdk", appsFlyerSdk);
        }

        /// <summary>
        /// Six string fields; each value is stored exactly as the caller formatted it.
        /// </summary>
        public static EventStreamEvent MachineClosedEvent(string machineId, string spinDuration, string totalSpins, string totalAutospins, string timeInMachine, string spinsPerMinute)
        {
            return Create("MACHINE_CLOSED", "machine_id", machineId, "spin_duration", spinDuration, "total_spins", totalSpins, "total_autospins", totalAutospins, "time_in_machine", timeInMachine, "spins_per_minute", spinsPerMinute);
        }

        /// <summary>
        /// url is the only object among machine_id, url and error.
        /// </summary>
        public static EventStreamEvent MachineDownloadFailedEvent(string machineId, object url, string error)
        {
            return Create("MACHINE_DOWNLOAD_FAILED", "machine_id", machineId, "url", url, "error", error);
        }

        public static EventStreamEvent MachineLoadedEvent(string machineId, string machineLoadTime)
        {
            return Create("MACHINE_LOADED", "machine_id", machineId, "machine_load_time", machineLoadTime);
        }

        public static EventStreamEvent MachineStartLoadEvent(string machineId)
        {
            return Create("MACHINE_START_LOAD", "machine_id", machineId);
        }

        /// <summary>
        /// type is a string and message an object formatted through Format.
        /// </summary>
        public static EventStreamEvent MegaBonusErrorEvent(string type, object message)
        {
            return Create("MEGA_BONUS_ERROR", "type", type, "message", message);
        }

        public static EventStreamEvent MegaBonusReadyClickEvent(string type)
        {
            return Create("MEGA_BONUS_READY_CLICK", "type", type);
        }

        /// <summary>
        /// MESSAGE_ACKNOWLEDGE_FAILED and MESSAGE_ACKNOWLEDGE_SUCCESSFUL both record only message,
        /// formatted from an object.
        /// </summary>
        public static EventStreamEvent MessageAcknowledgeFailedEvent(object message)
        {
            return Create("MESSAGE_ACKNOWLEDGE_FAILED", "message", message);
        }

        public static EventStreamEvent MessageAcknowledgeSuccessfulEvent(object message)
        {
            return Create("MESSAGE_ACKNOWLEDGE_SUCCESSFUL", "message", message);
        }

        /// <summary>
        /// The parse error event adds stack_trace between message and is_retry; is_retry is an
        /// object, so a bool true is written "True".
        /// </summary>
        public static EventStreamEvent MessageParseErrorEvent(object message, object stackTrace, object isRetry)
        {
            return Create("MESSAGE_PARSE_ERROR", "message", message, "stack_trace", stackTrace, "is_retry", isRetry);
        }

        public static EventStreamEvent MessageParsedSuccessfullyEvent(object message, object isRetry)
        {
            return Create("MESSAGE_PARSED_SUCCESSFULLY", "message", message, "is_retry", isRetry);
        }

        public static EventStreamEvent MessagePassedToSubscriberEvent(object message)
        {
            return Create("MESSAGE_PASSED_TO_SUBSCRIBER", "message", message);
        }

        public static EventStreamEvent MgapPurchasedCoinsEvent(object transactionId)
        {
            return Create("MGAP_PURCHASED_COINS", "transaction_id", transactionId);
        }

        /// <summary>
        /// MONETIZATION_DIALOG_IMPRESSION_FAIL and MONETIZATION_DIALOG_IMPRESSION_SUCCESS share
        /// image_url, sku_id, cost and dialog_name; the user action event adds action_id.
        /// </summary>
        public static EventStreamEvent MonetizationDialogImpressionFailEvent(object imageUrl, object skuId, string cost, object dialogName)
        {
            return Create("MONETIZATION_DIALOG_IMPRESSION_FAIL", "image_url", imageUrl, "sku_id", skuId, "cost", cost, "dialog_name", dialogName);
        }

        public static EventStreamEvent MonetizationDialogImpressionSuccessEvent(object imageUrl, object skuId, string cost, object dialogName)
        {
            return Create("MONETIZATION_DIALOG_IMPRESSION_SUCCESS", "image_url", imageUrl, "sku_id", skuId, "cost", cost, "dialog_name", dialogName);
        }

        public static EventStreamEvent MonetizationDialogUserActionEvent(object imageUrl, object skuId, string cost, object dialogName, string actionId)
        {
            return Create("MONETIZATION_DIALOG_USER_ACTION", "image_url", imageUrl, "sku_id", skuId, "cost", cost, "dialog_name", dialogName, "action_id", actionId);
        }

        /// <summary>
        /// Previous status comes first, then the current one, both as strings.
        /// </summary>
        public static EventStreamEvent NetworkInfoChangedEvent(string prevNetworkStatus, string networkStatus)
        {
            return Create("NETWORK_INFO_CHANGED", "prev_network_status", prevNetworkStatus, "network_status", networkStatus);
        }

        public static EventStreamEvent NotificationsEnabledChangedEvent(string source, object result)
        {
            return Create("NOTIFICATIONS_ENABLED_CHANGED", "source", source, "result", result);
        }

        public static EventStreamEvent NotificationsStateOnLoginEvent(object state)
        {
            return Create("NOTIFICATIONS_STATE_ON_LOGIN", "state", state);
        }

        public static EventStreamEvent OopsPopupEvent(object message)
        {
            return Create("OOPS_POPUP", "message", message);
        }

        /// <summary>
        /// The package factories use three version keys: pkg_version here and in PACKAGE_ERROR,
        /// wersion in PACKAGE_DOWNLOADED and PACKAGE_MISSING, and version in PACKAGE_PENDING;
        /// attempt and error key the name as package, the others as package_name.
        /// </summary>
        public static EventStreamEvent PackageDownloadAttemptEvent(object package, object pkgVersion, object url, string attempt)
        {
            return Create("PACKAGE_DOWNLOAD_ATTEMPT", "package", package, "pkg_version", pkgVersion, "url", url, "attempt", attempt);
        }

        /// <summary>
        /// The keys package_name and wersion are stored exactly as spelled; PACKAGE_MISSING uses
        /// the same three keys.
        /// </summary>
        public static EventStreamEvent PackageDownloadedEvent(object packageName, object wersion, object url)
        {
            return Create("PACKAGE_DOWNLOADED", "package_name", packageName, "wersion", wersion, "url", url);
        }

        public static EventStreamEvent PackageErrorEvent(object package, object pkgVersion, object url, string error)
        {
            return Create("PACKAGE_ERROR", "package", package, "pkg_version", pkgVersion, "url", url, "error", error);
        }

        public static EventStreamEvent PackageMissingEvent(object packageName, object wersion, object url)
        {
            return Create("PACKAGE_MISSING", "package_name", packageName, "wersion", wersion, "url", url);
        }

        public static EventStreamEvent PackagePendingEvent(object packageName, object version, object url)
        {
            return Create("PACKAGE_PENDING", "package_name", packageName, "version", version, "url", url);
        }

        /// <summary>
        /// Three object fields: image_url, buy_button_url and page_id.
        /// </summary>
        public static EventStreamEvent PaymentPageImpressionFailEvent(object imageUrl, object buyButtonUrl, object pageId)
        {
            return Create("PAYMENT_PAGE_IMPRESSION_FAIL", "image_url", imageUrl, "buy_button_url", buyButtonUrl, "page_id", pageId);
        }

        /// <summary>
        /// Ten fields; action_id and is_quick_buy_payment are strings and the other eight are
        /// objects.
        /// </summary>
        public static EventStreamEvent PaymentPageUserActionEvent(object filterEventType, object imageUrl, object buyButtonUrl, string actionId, object optionCost, object optionSkuId, object chosenOptionNumber, object optionQuantity, string isQuickBuyPayment, object skuData)
        {
            return Create("PAYMENT_PAGE_USER_ACTION", "filter_event_type", filterEventType, "image_url", imageUrl, "buy_button_url", buyButtonUrl, "action_id", actionId, "option_cost", optionCost, "option_sku_id", optionSkuId, "chosen_option_number", chosenOptionNumber, "option_quantity", optionQuantity, "is_quick_buy_payment", isQuickBuyPayment, "sku_data", skuData);
        }

        /// <summary>
        /// The impression success event records cost and is_enable_cross_out, while the user action
        /// event puts action_id in cost's position and ends with cross_out.
        /// </summary>
        public static EventStreamEvent PoImpressionSuccessEvent(object offerId, object imageUrl, string cost, object mobileProductId, string coinsAmount, string isEnableCrossOut)
        {
            return Create("PO_IMPRESSION_SUCCESS", "offer_id", offerId, "image_url", imageUrl, "cost", cost, "mobile_product_id", mobileProductId, "coins_amount", coinsAmount, "is_enable_cross_out", isEnableCrossOut);
        }

        public static EventStreamEvent PoImpressionUserActionEvent(object offerId, object imageUrl, string actionId, object mobileProductId, string coinsAmount, string crossOut)
        {
            return Create("PO_IMPRESSION_USER_ACTION", "offer_id", offerId, "image_url", imageUrl, "action_id", actionId, "mobile_product_id", mobileProductId, "coins_amount", coinsAmount, "cross_out", crossOut);
        }

        public static EventStreamEvent PreloginFbDialogEvent(string typeId, object action)
        {
            return Create("PRELOGIN_FB_DIALOG", "type_id", typeId, "action", action);
        }

        public static EventStreamEvent ProfileAvatarClickedEvent(string filterEventType, string eventGuid)
        {
            return Create("PROFILE_AVATAR_CLICKED", "filter_event_type", filterEventType, "event_guid", eventGuid);
        }

        /// <summary>
        /// The three PROMOTION_DIALOG factories all key on promotion_dialog_type_id; only the
        /// action event adds promotion_dialog_action_id.
        /// </summary>
        public static EventStreamEvent PromotionDialogActionEvent(string promotionDialogTypeId, string promotionDialogActionId)
        {
            return Create("PROMOTION_DIALOG_ACTION", "promotion_dialog_type_id", promotionDialogTypeId, "promotion_dialog_action_id", promotionDialogActionId);
        }

        public static EventStreamEvent PromotionDialogImpressionEvent(string promotionDialogTypeId)
        {
            return Create("PROMOTION_DIALOG_IMPRESSION", "promotion_dialog_type_id", promotionDialogTypeId);
        }

        public static EventStreamEvent PromotionDialogShareEvent(string promotionDialogTypeId)
        {
            return Create("PROMOTION_DIALOG_SHARE", "promotion_dialog_type_id", promotionDialogTypeId);
        }

        public static EventStreamEvent ProviderBuyDialogUserActionEvent(object filterEventType, string actionId)
        {
            return Create("PROVIDER_BUY_DIALOG_USER_ACTION", "filter_event_type", filterEventType, "action_id", actionId);
        }

        /// <summary>
        /// RECONNECTION and SILENT_LOGIN both record error_id and request_endpoint; RECONNECTION
        /// also carries error between them.
        /// </summary>
        public static EventStreamEvent ReconnectionEvent(string errorId, string error, object requestEndpoint)
        {
            return Create("RECONNECTION", "error_id", errorId, "error", error, "request_endpoint", requestEndpoint);
        }

        /// <summary>
        /// push_token and appboy_provider are both objects passed through Format.
        /// </summary>
        public static EventStreamEvent RegisteredForPushEvent(object pushToken, object appboyProvider)
        {
            return Create("REGISTERED_FOR_PUSH", "push_token", pushToken, "appboy_provider", appboyProvider);
        }

        public static EventStreamEvent RemoteResourceDownloadFailedEvent(string mobileNetworkType, object resourceId)
        {
            return Create("REMOTE_RESOURCE_DOWNLOAD_FAILED", "mobile_network_type", mobileNetworkType, "resource_id", resourceId);
        }

        public static EventStreamEvent RootedInfoEvent(string rootStatus)
        {
            return Create("ROOTED_INFO", "root_status", rootStatus);
        }

        /// <summary>
        /// message is an object and error_code a string.
        /// </summary>
        public static EventStreamEvent SessionLostEvent(object message, string errorCode)
        {
            return Create("SESSION_LOST", "message", message, "error_code", errorCode);
        }

        public static EventStreamEvent SideMenuItemClickedEvent(string buttonId)
        {
            return Create("SIDE_MENU_ITEM_CLICKED", "button_id", buttonId);
        }

        public static EventStreamEvent SilentLoginEvent(string errorId, object requestEndpoint)
        {
            return Create("SILENT_LOGIN", "error_id", errorId, "request_endpoint", requestEndpoint);
        }

        public static EventStreamEvent SlotoClassicRoomMachinePlayEvent(string gameModelGameId, object gameModelName)
        {
            return Create("SLOTO_CLASSIC_ROOM_MACHINE_PLAY", "game_model_game_id", gameModelGameId, "game_model_name", gameModelName);
        }

        /// <summary>
        /// SPIN_COUNT shares machine_id, spin_duration, time_in_machine and spins_per_minute with
        /// MACHINE_CLOSED, but has spin_number where that event has its two totals.
        /// </summary>
        public static EventStreamEvent SpinCountEvent(string machineId, string spinDuration, string spinNumber, string timeInMachine, string spinsPerMinute)
        {
            return Create("SPIN_COUNT", "machine_id", machineId, "spin_duration", spinDuration, "spin_number", spinNumber, "time_in_machine", timeInMachine, "spins_per_minute", spinsPerMinute);
        }

        /// <summary>
        /// SPIN_FINISHED adds load_time to the SPIN_STARTED keys game_id, spin_guid and
        /// current_time, placing it before current_time.
        /// </summary>
        public static EventStreamEvent SpinFinishedEvent(string gameId, object spinGuid, string loadTime, string currentTime)
        {
            return Create("SPIN_FINISHED", "game_id", gameId, "spin_guid", spinGuid, "load_time", loadTime, "current_time", currentTime);
        }

        public static EventStreamEvent SpinMegaBonusErrorEvent(string bonusType, object uri, object query, object time, object response, object statusCode, object httpCode)
        {
            return Create("SPIN_MEGA_BONUS_ERROR", "bonus_type", bonusType, "uri", uri, "query", query, "time", time, "response", response, "status_code", statusCode, "http_code", httpCode);
        }

        public static EventStreamEvent SpinMegaBonusEvent(string bonusType, object uri, object query, object time, object response)
        {
            return Create("SPIN_MEGA_BONUS", "bonus_type", bonusType, "uri", uri, "query", query, "time", time, "response", response);
        }

        public static EventStreamEvent SpinStartedEvent(string gameId, object spinGuid, string currentTime)
        {
            return Create("SPIN_STARTED", "game_id", gameId, "spin_guid", spinGuid, "current_time", currentTime);
        }

        public static EventStreamEvent StartIntroVideoEvent(string timestamp)
        {
            return Create("START_INTRO_VIDEO", "timestamp", timestamp);
        }

        /// <summary>
        /// The action cancel and completed events take popup_type and action_id; the impression
        /// fail and success events take popup_type alone.
        /// </summary>
        public static EventStreamEvent TriggeredPopupActionCancelEvent(string popupType, string actionId)
        {
            return Create("TRIGGERED_POPUP_ACTION_CANCEL", "popup_type", popupType, "action_id", actionId);
        }

        public static EventStreamEvent TriggeredPopupActionCompletedEvent(string popupType, string actionId)
        {
            return Create("TRIGGERED_POPUP_ACTION_COMPLETED", "popup_type", popupType, "action_id", actionId);
        }

        public static EventStreamEvent TriggeredPopupImpressionFailEvent(string popupType)
        {
            return Create("TRIGGERED_POPUP_IMPRESSION_FAIL", "popup_type", popupType);
        }

        public static EventStreamEvent TriggeredPopupImpressionSuccessEvent(string popupType)
        {
            return Create("TRIGGERED_POPUP_IMPRESSION_SUCCESS", "popup_type", popupType);
        }

        public static EventStreamEvent UpdateTransactionResponseEvent(object apiVersion, string extraPaymentType, object productName, object extraTransactionId, object extraTransactionStatus, string isRecovery, string hasTransactionStatusResponse)
        {
            return Create("UPDATE_TRANSACTION_RESPONSE", "api_version", apiVersion, "extra_payment_type", extraPaymentType, "product_name", productName, "extra_transaction_id", extraTransactionId, "extra_transaction_status", extraTransactionStatus, "is_recovery", isRecovery, "has_transaction_status_response", hasTransactionStatusResponse);
        }

        public static EventStreamEvent UserBuyActionEvent(object filterEventType, string sourceId, string applicationState)
        {
            return Create("USER_BUY_ACTION", "filter_event_type", filterEventType, "source_id", sourceId, "application_state", applicationState);
        }

        /// <summary>
        /// message then stack_trace, both formatted from objects through Convert.ToString.
        /// </summary>
        public static EventStreamEvent UserScoreServiceRequestErrorEvent(object message, object stackTrace)
        {
            return Create("USER_SCORE_SERVICE_REQUEST_ERROR", "message", message, "stack_trace", stackTrace);
        }

        /// <summary>
        /// Each VIDEO_INAPP factory starts with the seven in-app keys message_id through
        /// message_event_type; where two overloads exist, the longer one inserts content_type right
        /// after them and ends with video_type.
        /// </summary>
        public static EventStreamEvent VideoInappClosedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, string videoCompleted)
        {
            return Create("VIDEO_INAPP_CLOSED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "video_completed", videoCompleted);
        }

        public static EventStreamEvent VideoInappClosedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string videoCompleted, string videoType)
        {
            return Create("VIDEO_INAPP_CLOSED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "video_completed", videoCompleted, "video_type", videoType);
        }

        public static EventStreamEvent VideoInappFinishedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType)
        {
            return Create("VIDEO_INAPP_FINISHED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType);
        }

        public static EventStreamEvent VideoInappFinishedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string videoType)
        {
            return Create("VIDEO_INAPP_FINISHED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "video_type", videoType);
        }

        /// <summary>
        /// VIDEO_INAPP_LOAD_FAILED and VIDEO_INAPP_PLAY_FAILED have one overload each, with
        /// identical keys ending in mobile_network_type and video_type; mobile_network_type is an
        /// object here but a string in REMOTE_RESOURCE_DOWNLOAD_FAILED.
        /// </summary>
        public static EventStreamEvent VideoInappLoadFailedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, object mobileNetworkType, string videoType)
        {
            return Create("VIDEO_INAPP_LOAD_FAILED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "mobile_network_type", mobileNetworkType, "video_type", videoType);
        }

        public static EventStreamEvent VideoInappPlayFailedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, object mobileNetworkType, string videoType)
        {
            return Create("VIDEO_INAPP_PLAY_FAILED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "mobile_network_type", mobileNetworkType, "video_type", videoType);
        }

        /// <summary>
        /// fps, ram, total_ram and init_splash_time arrive as strings and are stored verbatim; the
        /// PROCESS and START performance events share this layout.
        /// </summary>
        public static EventStreamEvent VideoInappProcessPerformanceEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, string fps, string ram, string totalRam, string initSplashTime)
        {
            return Create("VIDEO_INAPP_PROCESS_PERFORMANCE", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "fps", fps, "ram", ram, "total_ram", totalRam, "init_splash_time", initSplashTime);
        }

        public static EventStreamEvent VideoInappProcessPerformanceEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string fps, string ram, string totalRam, string initSplashTime, string videoType)
        {
            return Create("VIDEO_INAPP_PROCESS_PERFORMANCE", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "fps", fps, "ram", ram, "total_ram", totalRam, "init_splash_time", initSplashTime, "video_type", videoType);
        }

        public static EventStreamEvent VideoInappStartPerformanceEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, string fps, string ram, string totalRam, string initSplashTime)
        {
            return Create("VIDEO_INAPP_START_PERFORMANCE", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "fps", fps, "ram", ram, "total_ram", totalRam, "init_splash_time", initSplashTime);
        }

        /// <summary>
        /// Thirteen fields in the longer START overload; an argument passed in the wrong position
        /// lands under the wrong key, because Create pairs purely by position.
        /// </summary>
        public static EventStreamEvent VideoInappStartPerformanceEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string fps, string ram, string totalRam, string initSplashTime, string videoType)
        {
            return Create("VIDEO_INAPP_START_PERFORMANCE", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "fps", fps, "ram", ram, "total_ram", totalRam, "init_splash_time", initSplashTime, "video_type", videoType);
        }

        /// <summary>
        /// The seven-argument overload records only the shared in-app keys, and the nine-argument
        /// form adds content_type and video_type.
        /// </summary>
        public static EventStreamEvent VideoInappStartedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType)
        {
            return Create("VIDEO_INAPP_STARTED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType);
        }

        public static EventStreamEvent VideoInappStartedEvent(string messageId, object url, string dataType, string priority, string dataAction, object actionData, string messageEventType, object contentType, string videoType)
        {
            return Create("VIDEO_INAPP_STARTED", "message_id", messageId, "url", url, "data_type", dataType, "priority", priority, "data_action", dataAction, "action_data", actionData, "message_event_type", messageEventType, "content_type", contentType, "video_type", videoType);
        }

        /// <summary>
        /// Shared builder for every factory except Event: it walks the params array as key, value
        /// pairs and attaches them as the event's Fields.
        /// </summary>
        private static EventStreamEvent Create(string eventType, params object[] keysAndValues)
        {
            // Integer division sizes the array, so 14 items give 7 fields and an odd count such as
            // 7 gives 3, dropping the trailing item.
            var fields = new KeyValuePair<string, string>[keysAndValues.Length / 2];
            for (int i = 0; i < fields.Length; i++)
            {
                // Even indexes are keys cast to string, so a non-string key throws
                // InvalidCastException; odd indexes are values run through Format.
                fields[i] = new KeyValuePair<string, string>((string)keysAndValues[2 * i], Format(keysAndValues[2 * i + 1]));
            }
            // Fields is set in an object initializer, after the constructor has received the event
            // type.
            return new EventStreamEvent(eventType) { Fields = fields };
        }

        /// <summary>
        /// null becomes string.Empty; other values go through Convert.ToString with the invariant
        /// culture, so 1234.5 gives "1234.5" rather than a comma decimal, and a string argument
        /// comes back unchanged.
        /// </summary>
        private static string Format(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
