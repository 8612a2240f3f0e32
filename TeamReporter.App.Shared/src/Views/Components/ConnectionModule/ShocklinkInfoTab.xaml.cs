/*
 * Code-behind for a content view whose layout is loaded from compiled XAML by InitializeComponent
 * in its constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.ConnectionModule
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class ShocklinkInfoTab : ContentView
    {
        public ShocklinkInfoTab()
        {
            InitializeComponent();
        }

        private void ConnectShocklinkButton_Clicked(object sender, EventArgs e)
        {
        }
    }
}
