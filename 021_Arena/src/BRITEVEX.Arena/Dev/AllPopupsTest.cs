/*
 * Dev test methods that each open one popup through servicePopupController.CreateAndShowPopup.
 * Every call passes the shared _overlayFactory, a lambda that builds the popup, and viewContext.
 * Because the popup is built inside a lambda, the controller decides when it is created.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Net.Telegraph;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.Machines.Tournamania;
using BRITEVEX.Machines.Tournamania.View.ContestEndedPopup;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Models;
using BRITEVEX.Shared.Common.Views;

namespace BRITEVEX.Arena.Dev {
    partial class AllPopupsTest {

        /// <summary>
        /// Minimal IAppMessageModel that returns the three strings given to its constructor, so
        /// AppMessagePopup can be fed fixed text.
        /// </summary>
        class AppMessageModel : SYDENOR.Common.PlatformAbstractions.AppMessages.IAppMessageModel
        {
            public AppMessageModel(string actionText, string text, string title){ ActionText = actionText; Text = text; Title = title; }
            public string ActionText { get; } 
            public string Text { get; }
            public string Title { get; }
        }

        /// <summary>
        /// Both calls are awaited in turn, so the message popup is created only after the task for
        /// the assets loading error popup completes.
        /// </summary>
        public async Task ShowPopupOneAfterTwoTest() {

            await
                this.servicePopupController.CreateAndShowPopup(this._overlayFactory
                    ,
                    () => new AssetsLoadingErrorPopup(10,new AssetsDownloadError("nogo"),new Uri("http://logs.example/log"),Telegraph.Instance)

                    , this.viewContext);
            // The model's constructor order is action text, body text, then title.
            await
                this.servicePopupController.CreateAndShowPopup(this._overlayFactory
                    ,
                    () => new AppMessagePopup(new AppMessageModel("Действие","dffds dddfdg dfg fdg ghf ghfghfh dfghffgh g fg grgrh f gfhjhjh fg gh gf dffdgfgfg fg fg gffg gggfgfg fg gfgf ghfgf weghweghf gfdgdf dddgdgd dfdgdgdg dfgfdgdd gfdgdfgfg dfgfdgfgd fdgg dfgfdgd fdgfdgdfgdf dfdg dfgf dfgf dfg fdfg dfg", "Сообщение"))

                    , this.viewContext);
        }

        public async Task ShowYesNoPopupTest() {
            await servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new YesNoPopup("Yes/No?"), this.viewContext);
        }

        public async Task ShowSelectPlayerPopupTest() {
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new SelectPlayerPopup(), viewContext);
        }

        public async Task ShowSelectItemPopupTest() {
            // The lambda treats two items as the same when their Id values match.
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new SelectItemPopup(new[] { new SelectItemModel(1, 1, "FirstItem"), new SelectItemModel(2, 2, "SecondItem" ) }, 0, (item1, item2) => item1.Id == item2.Id), viewContext);
        }

        /// <summary>
        /// Has no await, so it returns an already completed task and shows nothing.
        /// </summary>
        public async Task ShowNothingTest() {
        }

        public async Task ShowMessageOkPopupTest() {
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new MessageOkPopup("Message"), viewContext);
        }

        public async Task ShowContestEndedPopupTest() {
            // The popup data holds the value 1 and two UserInfo entries, each pairing a UserId
            // with a display name.
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new ContestEndedPopup(new ContestEndedPopupData(1, new []{ new UserInfo(new UserId("1-123-123"), "first"), new UserInfo(new UserId("1-456-456"), "second")})), viewContext);
        }

    }
}
