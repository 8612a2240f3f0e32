/*
 * Holds the display state of one menu entry: icon paths for the normal, active and disabled looks,
 * a title, an element name and two flags. It raises PropertyChanged whenever a setter stores a new
 * value, so bound views can refresh. Each setter first compares the new value with the stored one
 * and returns early on a match, so repeated identical assignments raise no event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TeamReporter.App.Shared.Models.Common
{
    public class MenuItemModel : INotifyPropertyChanged
    {
        string iconSource;
        string activeIconSource;
        string disabledIconSource;
        string title;
        bool _isActive;
        bool _isDisabled;
        string _elementName;

        public string IconSource
        {
            get => iconSource;
            set
            {
                // The comparison ignores case, so assigning "Icon.png" over "icon.png" keeps the
                // old text and raises no event; two nulls also count as equal.
                if (string.Equals(iconSource, value, System.StringComparison.OrdinalIgnoreCase))
                    return;
                iconSource = value;
                OnPropertyChanged();
            }
        }

        public string ActiveIconSource
        {
            get => activeIconSource;
            set
            {
                if (string.Equals(activeIconSource, value, System.StringComparison.OrdinalIgnoreCase))
                    return;
                activeIconSource = value; 
                OnPropertyChanged();
            }
        }

        public string DisabledIconSource
        {
            get => disabledIconSource;
            set
            {
                if (string.Equals(disabledIconSource, value, System.StringComparison.OrdinalIgnoreCase))
                    return;
                disabledIconSource = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => title;
            set
            {
                // A title change that only alters letter case, such as "HOME" over "Home", is
                // dropped, so the displayed text keeps its old casing.
                if (string.Equals(title, value, System.StringComparison.OrdinalIgnoreCase))
                    return;
                title = value;
                OnPropertyChanged();
            }
        }

        public bool IsActive
        {
            get => _isActive;
            set
            {
                // Booleans compare exactly, so only a real flip from false to true or back raises
                // PropertyChanged.
                if (_isActive == value) return;
                _isActive = value; 
                OnPropertyChanged();
            }
        }

        public bool IsDisabled
        {
            get => _isDisabled;
            set
            {
                if (_isDisabled == value) return;
                _isDisabled = value;
                OnPropertyChanged();
            }
        }

        public string ElementName
        {
            get => _elementName; 
            set
            {
                // This uses the same case-insensitive rule as the other string properties.
                if (string.Equals(_elementName, value, System.StringComparison.OrdinalIgnoreCase)) return;
                _elementName = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling setter's property name, such as "Title"; with no
        /// subscribers the null-conditional invoke does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
