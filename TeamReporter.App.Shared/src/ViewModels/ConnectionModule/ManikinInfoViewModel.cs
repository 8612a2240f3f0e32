/*
 * Holds the currently selected ManikinInfoMenu entry and lets a bound command change it from a
 * command parameter, raising a property change for the selection.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.ViewModels.ConnectionModule
{
    public class ManikinInfoViewModel : BaseViewModel
    {
        private ManikinInfoMenu _selectedMenu;
        public ManikinInfoMenu SelectedMenu
        {
            get => _selectedMenu;
            set
            {
                // Returning early on an equal value means reselecting the current menu raises no
                // notification.
                if (_selectedMenu == value) return;
                _selectedMenu = value;
                OnPropertyChanged();
            }
        }
        public ICommand SelectMenuCommand { get; }

        public ManikinInfoViewModel()
        {
            SelectMenuCommand = new Command(OnSelectMenu);
        }

        private void OnSelectMenu(object obj)
        {
            // The parameter goes through ToString, so a boxed enum value or its name or number
            // parses alike; text that fails to parse leaves the selection as it was.
            if (Enum.TryParse(obj.ToString(), out ManikinInfoMenu selected))
            {
                SelectedMenu = selected;
            }
        }
    }
}
