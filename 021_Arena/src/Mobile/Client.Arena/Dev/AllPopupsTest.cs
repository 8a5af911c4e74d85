/*
 * Shows a series of popups for manual inspection, one after another, through the service popup
 * controller. Each test method awaits every CreateAndShowPopup call before starting the next, so
 * the next popup is requested only after the previous call's task completes. All calls share the
 * same overlay factory and view context. Popups are passed in either as inline lambdas that build
 * a popup with its context, or as builder methods of this class. The type argument of each call,
 * Unit or GenericPopupResult, sets the type of the result the call returns.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Transitions;
using BRITEVEX.Arena.Behaviours;
using BRITEVEX.Arena.Mocks;
using BRITEVEX.Arena.Views.Login.Popups;
using BRITEVEX.Arena.Views.MainMenu.Popups;
using BRITEVEX.Arena.Views.Shared.Popups;
using BRITEVEX.Core.Events;
using BRITEVEX.Game.Controller;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Events;
using Evtero;

namespace BRITEVEX.Arena.Dev
{
    partial class AllPopupsTest
    {
        /// <summary>
        /// Runs six popups in order: three alert dialog variants that differ in which buttons are
        /// enabled and whether a caption is set, then the minute waiting, waiting and old-version
        /// popups.
        /// </summary>
        public async Task test()
        {
            {
                // Each call sits in its own brace block, so the local named user is scoped to that
                // block and the same name can be declared again in the next block. This case
                // enables two buttons and turns the third off, to check how a two-button layout
                // behaves.
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, () => new AlertDialogPopup(new AlertDialogPopupContext()
                {
                    Description = "Multi button correct behaviour",
                    FirstButtonEnabled = true,
                    FirstButtonCaption = "FirstButtonEnabled",
                    SecondButtonEnabled = true,
                    SecondButtonCaption = "SecondButtonEnabled",
                    ThirdButtonEnabled = false
                }), this.viewContext);
            }
            {
                // Same two-button setup as the previous case, plus a Caption, so the two layouts
                // can be compared with and without a caption.
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, () => new AlertDialogPopup(new AlertDialogPopupContext()
                {
                    Description = "Title",
                    Caption = "Caption",
                    FirstButtonEnabled = true,
                    FirstButtonCaption = "FirstButtonEnabled",
                    SecondButtonEnabled = true,
                    SecondButtonCaption = "SecondButtonEnabled",
                    ThirdButtonEnabled = false
                }), this.viewContext);

            }
            {
                // Only the first button is enabled, which gives a single "Yes" button.
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, () => new AlertDialogPopup(new AlertDialogPopupContext
                {
                    Description = "AlertPopup with 1 button: Yes",
                    FirstButtonEnabled = true,
                    FirstButtonCaption = "Yes",
                    SecondButtonEnabled = false,
                    ThirdButtonEnabled = false
                }), this.viewContext);

            }
            {
                // The waiting popups are built with fresh, default contexts, so they show with no
                // fields set.
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, () => new MinuteWaitingPopup(new MinuteWaitingPopupContext()), this.viewContext);

            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, () => new WaitingPopup(new WaitingPopupContext()), this.viewContext);

            }
            {
                // The old-version popup takes no context object.
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, () => new OldVersionMessagePopup(), this.viewContext);

            }
        }

        /// <summary>
        /// Shows four popups whose instances come from this class's builder methods instead of
        /// inline lambdas. A method group can be passed in place of the lambda because it has the
        /// same parameterless shape.
        /// </summary>
        public async Task test2()
        {
            {
                // Each await holds test2 at this step until the call's task completes, so the
                // popups keep the order of the blocks.
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest2Popup1, this.viewContext);
            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest2Popup2, this.viewContext);
            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest2Popup3, this.viewContext);
            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest2Popup4, this.viewContext);
            }
        }

        /// <summary>
        /// Shows the two popups from the test-three builder methods in order.
        /// </summary>
        public async Task test3()
        {
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest3Popup1, this.viewContext);
            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest3Popup2, this.viewContext);
            }
        }

        /// <summary>
        /// Uses GenericPopupResult instead of Unit as the type argument, so these calls return that
        /// result type.
        /// </summary>
        public async Task test4()
        {
            {
                // Only the second button is enabled here, captioned "No", so the dialog shows that
                // single button while the description names it.
                var user = await this.servicePopupController.CreateAndShowPopup<GenericPopupResult>(this._overlayFactory, () => new ResumeMatchDialogPopup(new ResumeMatchDialogPopupContext
                {
                    Description = "AlertPopup with 1 button: No",
                    FirstButtonEnabled = false,
                    SecondButtonEnabled = true,
                    SecondButtonCaption = "No",
                    ThirdButtonEnabled = false
                }), this.viewContext);

            }
            {
                // Same single-second-button layout as above, with a confirmation description and a
                // caption about trophies at stake.
                var user = await this.servicePopupController.CreateAndShowPopup<GenericPopupResult>(this._overlayFactory, () => new ResumeMatchDialogPopup(new ResumeMatchDialogPopupContext
                {
                    Description = "Are you sure?",
                    FirstButtonEnabled = false,
                    SecondButtonEnabled = true,
                    SecondButtonCaption = "0 Trophies at stake",
                    ThirdButtonEnabled = false
                }), this.viewContext);

            }
            {
                // The remaining three dialogs come from builder methods and share the
                // GenericPopupResult type argument.
                var user = await this.servicePopupController.CreateAndShowPopup<GenericPopupResult>(this._overlayFactory, this.CreateTest4Popup3, this.viewContext);
            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<GenericPopupResult>(this._overlayFactory, this.CreateTest4Popup4, this.viewContext);
            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<GenericPopupResult>(this._overlayFactory, this.CreateTest4Popup5, this.viewContext);
            }
        }

        /// <summary>
        /// Shows the two popups from the test-five builder methods in order, typed with Unit like
        /// test2 and test3.
        /// </summary>
        public async Task test5()
        {
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest5Popup1, this.viewContext);
            }
            {
                var user = await this.servicePopupController.CreateAndShowPopup<Unit>(this._overlayFactory, this.CreateTest5Popup2, this.viewContext);
            }
        }
    }
}
