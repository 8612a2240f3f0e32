/*
 * Shows a semi-transparent dark view with a bindable EndSessionCommand that a parent binds to
 * supply its end-session action.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SetupCameraModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LostConnectionView : BaseContentView
    {
        public LostConnectionView()
        {
            InitializeComponent();

            // Black at 0.6 alpha dims the content behind while leaving it partly visible.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
        }

        /// <summary>
        /// Registers a one-way bindable property whose default is null, so there is no command
        /// until one is bound.
        /// </summary>
        public static readonly BindableProperty EndSessionCommandProperty =
            BindableProperty.Create(
                propertyName: nameof(EndSessionCommand),
                returnType: typeof(ICommand),
                declaringType: typeof(LostConnectionView),
                defaultValue: default(Action),
                defaultBindingMode: BindingMode.OneWay);

        public ICommand EndSessionCommand
        {
            get => (ICommand)GetValue(EndSessionCommandProperty);
            set
            {
                // Assigning the same command again returns early and raises no change
                // notification.
                if (Equals(EndSessionCommand, value))
                    return;

                SetValue(EndSessionCommandProperty, value);
                OnPropertyChanged(nameof(EndSessionCommand));
            }
        }
    }
}
