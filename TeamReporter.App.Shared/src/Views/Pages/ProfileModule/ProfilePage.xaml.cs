/*
 * Profile screen: builds its XAML layout, takes its title from localized profile resources, and on
 * each appearance keeps its view model busy while profile info is updated and the profile data
 * load is awaited.
 */
using System;
using TeamReporter.App.Shared.ViewModels.ProfileModule;
using TeamReporter.App.Shared.Views.Components.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using InfoStrings = TeamReporter.App.Shared.Localization.ProfileModule.ProfileResource;
namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BaseContentPage<ProfileViewModel>
    {

        public ProfilePage()
        {
            InitializeComponent();
            Title = InfoStrings.Tittle;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsBusy = true;
            ViewModel.UpdateProfileInfo();
      
            // Awaited as a property, not invoked; IsBusy is cleared only after it completes.
            await ViewModel.LoadProfileDataAsync;
            ViewModel.IsBusy = false;
        }


    }
}
