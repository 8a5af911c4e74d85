/*
 * Menu entry model holding a title, a badge count and a type. It pushes these to an optional
 * MenuItemViewBase whenever one of them changes, and forwards the view's clicks to its own Clicked
 * handlers.
 */
using System;
using BRITEVEX.Arena.Panels.UI;

namespace BRITEVEX.Arena.Panels.MainMenu
{
    public class MainMenuItem : IDisposable
    {
        private string _title;
        private int _badgeNumber;
        private MenuItemViewBase _view;
        private MenuItemType _type;

        public MainMenuItem(string title, MenuItemType type, Action onClick)
        {
            _title = title;
            _type = type;
            Clicked += onClick;
        }

        public MenuItemViewBase View
        {
            get { return _view; }
            // Unsubscribes from the old view before swapping, subscribes to the new one, then
            // pushes the current data; assigning null simply detaches.
            set
            {
                DisableClick();
                _view = value;
                EnableClick();
                UpdateView();
            }
        }

        public event Action Clicked;

        /// <summary>
        /// A plain field: changing it does not call UpdateView.
        /// </summary>
        public bool IsVisible = true;

        public int BadgeNumber
        {
            get { return _badgeNumber; }
            set
            {
                _badgeNumber = value;
                UpdateView();
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                UpdateView();
            }
        }

        public MenuItemType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Does nothing until a view is attached; the View setter pushes the stored values then.
        /// </summary>
        private void UpdateView()
        {
            if (_view != null)
            {
                _view.SetData(_title, _badgeNumber, _type);
            }
        }

        public void EnableClick()
        {
            if (_view != null)
            {
                // Adds the Clicked delegate as it stands at this moment, so handlers added to
                // Clicked later reach the view only after the next EnableClick or View assignment.
                _view.Clicked += Clicked;
            }
        }

        public void DisableClick()
        {
            if (_view != null)
            {
                _view.Clicked -= Clicked;
            }
        }

        public void Dispose()
        {
            DisableClick();
        }
    }
}
