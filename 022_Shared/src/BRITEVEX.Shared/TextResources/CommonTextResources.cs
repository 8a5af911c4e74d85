/*
 * Implements the common text contract by returning entries of the AppResources class. Each getter
 * reads its resource on every access, with no caching, formatting or fallback here. Property names
 * and resource member names do not always match, so search for the resource member when a text
 * needs changing.
 */
using BRITEVEX.CommonViews.Init;

namespace BRITEVEX.Shared.TextResources
{
	public class CommonTextResources : ICommonTextResources
	{
		/// <summary>
		/// Unlike most members, this one and BlockedRequestNotification read entries without a
		/// Popups prefix.
		/// </summary>
		public string MaintenanceDuringMovingBetweenDataCenters { 
			get
			{
				return BRITEVEX.TextResources.AppResources.MaintenanceDuringMovingBetweenDataCenters;
			}
		}
		public string MakingGameBetter { 
			get
			{
				return BRITEVEX.TextResources.AppResources.Popups_line_MakingGameBetter;
			}
		}
		public string UpdateInProgress { 
			get
			{
				return BRITEVEX.TextResources.AppResources.Popups_title_UpdateInProgreee;
			}
		}
		public string DownloadingUpdate { 
			get
			{
				return BRITEVEX.TextResources.AppResources.Popups_line_DownloadingUpdate;
			}
		}
		public string BlockedRequestNotification { 
			get
			{
				return BRITEVEX.TextResources.AppResources.BlockedRequestNotification;
			}
		}
		public string PleaseTryAgainEMark { 
			get
			{
				return BRITEVEX.TextResources.AppResources.Popups_line_PleaseTryAgainEMark;
			}
		}

		public string AttentionTitle
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_title_Attention; }
		}

		public string AccountHasBeenDisabled
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_line_AccountHasBeenDisabled; }
		}

		public string OkButtonTxt
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_btnName_Ok; }
		}

		public string AnErrorOccurred
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_message_AnErrorOccurred; }
		}

		/// <summary>
		/// The five oops titles each map to a separate resource entry, so changing one leaves the
		/// others as they are.
		/// </summary>
		public string OopsTitle
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_title_Oops; }
		}

		public string OopsEMarkTitle
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_title_OopsEMark; }
		}

		public string OopsEMarkUpperTitle
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_title_OopsEMark_upper; }
		}

		public string OopsWithDotsTitle
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_title_OopsWithDots; }
		}

		public string SpaceOopsDotsTitle
		{
			get { return BRITEVEX.TextResources.AppResources.Popups_title_SpaceOopsDots; }
		}

		/// <summary>
		/// Taken from the mandatory-download scene's resource group, not from the general popup
		/// lines.
		/// </summary>
		public string PleaseUpdateToPlay { get { return BRITEVEX.TextResources.AppResources.Popups_sceneMandatoryDownloadRequired_line0_PleaseUpdateToPlay; } }

		public string OpenStoreButtonTxt { get { return BRITEVEX.TextResources.AppResources.Popups_btnName_OpenStore; } }

		public string SendLogButtonTxt { get { return BRITEVEX.TextResources.AppResources.Popups_btnName_SendLog; } }

		public string UpdateApplicationTitle { get { return BRITEVEX.TextResources.AppResources.Popups_title_UpdateApplication; } }

		public string DoYouWantDownload { get { return BRITEVEX.TextResources.AppResources.Popups_line_DoYouWantDownload; } }

		public string OpenAppStoreButtonTxt { get { return BRITEVEX.TextResources.AppResources.Popups_btnName_OpenAppStore; } }

		public string ApplicationIsNotSupportedMore { get { return BRITEVEX.TextResources.AppResources.Popups_line_ApplicationIsNotSupportedMore; } }

		public string DownloadButtonTxt { get { return BRITEVEX.TextResources.AppResources.Popups_btnName_Download; } }

		/// <summary>
		/// This property and the next come from the Popup_OnFacebookLoginException entries, a group
		/// separate from the Popups_ ones.
		/// </summary>
		public string FacebookLoginExceptionButton { get { return BRITEVEX.TextResources.AppResources.Popup_OnFacebookLoginException_Button; } }

		public string FacebookLoginException { get { return BRITEVEX.TextResources.AppResources.Popup_OnFacebookLoginException; } }

		/// <summary>
		/// Read from the generic-popup scene group.
		/// </summary>
		public string SomethingWentWrongText { get { return BRITEVEX.TextResources.AppResources.Popups_sceneGenericPopup_line_SomethWentWrong; } }
	}
}
