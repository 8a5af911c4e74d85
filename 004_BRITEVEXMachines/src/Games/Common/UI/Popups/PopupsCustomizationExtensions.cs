/*
 * Chainable helpers for configuring a popup: each applies its change to the popup and returns the
 * same popup, so several calls can be chained.
 */
using System;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups
{
    internal static class PopupsCustomizationExtensions
    {
        public static PopupV3<T> WithFunc<T>(this PopupV3<T> popup, Action<PopupV3<T>> rootObjectFunc)
        {
            rootObjectFunc(popup);

            return popup;
        }

        public static PopupV3<T> WithCustomTextField<T>(this PopupV3<T> popup, string textObjectName,
            string textObjectValue)
        {
            // Every text node with this id receives the value; if none match, nothing changes.
            var extraTextObjects = popup.FindAllById<BitmapTextNode>(textObjectName);

            foreach (var textNode in extraTextObjects)
            {
                textNode.TextLineRenderer.Text = textObjectValue;
            }

            return popup;
        }

        public static PopupV3<T> WithSceneObjectState<T>(this PopupV3<T> popup, string name, string stateName)
        {
            popup.Scene.FindById<ControlNode>(name).ToState(stateName);
            return popup;
        }
    }
}
