/*
 * A Xamarin.Forms control that lets the user pick millimeters or inches by tapping, storing the
 * choice in a two-way bindable property so a bound source receives it.
 */
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Localization.ProfileModule;
using TeamReporter.App.Shared.Models.Common;
using System;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DepthUnitsSwitchView : ContentView
    {
        public static readonly BindableProperty SelectedDepthUnitsProperty =
            BindableProperty.Create("SelectedDepthUnits",typeof(DepthUnits),typeof(DepthUnitsSwitchView),null, BindingMode.TwoWay);

        public DepthUnits SelectedDepthUnits
        {
            get => (DepthUnits)GetValue(SelectedDepthUnitsProperty);
            set
            {
                // Assigning the current value again returns early, so nothing is stored and no
                // change is announced.
                if (SelectedDepthUnits == value)
                    return;

                SetValue(SelectedDepthUnitsProperty, value);
                // With no argument, the caller's member name, SelectedDepthUnits, is reported as
                // the changed property.
                OnPropertyChanged();
            }
        }

        public DepthUnitsSwitchView()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped_Mm(object sender, EventArgs e)
        {
            // Assigning through the property setter keeps the equality guard and the change
            // notification.
            SelectedDepthUnits = DepthUnits.Millimeters;
        }

        private void TapGestureRecognizer_Tapped_In(object sender, EventArgs e)
        {
            // Same path as the millimeter handler, with inches as the chosen value.
            SelectedDepthUnits = DepthUnits.Inches;
        }
    }
}
