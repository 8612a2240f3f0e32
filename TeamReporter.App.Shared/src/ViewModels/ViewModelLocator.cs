/*
 * Resolves view models for pages. Setting the attached AutoWireViewModel property on an element
 * derives a view model type from the view's type name and assigns an Autofac-built instance as its
 * binding context. The container is built once in the static constructor and holds only the listed
 * view model types, so a new view model must be registered there to be resolved.
 */
using System;
using System.Globalization;
using System.Reflection;
using Autofac;
using TeamReporter.App.Shared.ViewModels.LoginModule;
using TeamReporter.App.Shared.ViewModels.ConnectionModule;
using TeamReporter.App.Shared.ViewModels.SessionFeedModule;
using TeamReporter.App.Shared.ViewModels.SetupCameraModule;
using TeamReporter.App.Shared.ViewModels.SummaryModule;
using TeamReporter.App.Shared.ViewModels.Development;
using TeamReporter.App.Shared.ViewModels.ProfileModule;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;
using Xamarin.Forms;
using Element = Xamarin.Forms.Element;

namespace TeamReporter.App.Shared.ViewModels
{
    public static class ViewModelLocator
    {
        private static IContainer container;

        /// <summary>
        /// Changing the attached value invokes OnAutoWireViewModelChanged; the default is false.
        /// </summary>
        public static readonly BindableProperty AutoWireViewModelProperty = BindableProperty.CreateAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), false, propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutoWireViewModelProperty, value);
        }

        public static bool UseMockService { get; set; }

        static ViewModelLocator()
        {
            // Each registration is instance-per-dependency by Autofac default, so every resolve
            // builds a new view model.
            var containerBuilder = new ContainerBuilder();
            containerBuilder.RegisterType<LoginPageViewModel>();
            containerBuilder.RegisterType<ForgotPasswordViewModel>();
            containerBuilder.RegisterType<WaitingForMailActivationViewModel>();
            containerBuilder.RegisterType<SignUpViewModel>();
            containerBuilder.RegisterType<SessionLandingViewModel>();
            containerBuilder.RegisterType<TrainingSettingsViewModel>();
            containerBuilder.RegisterType<SessionFeedViewModel>();
            containerBuilder.RegisterType<SetupCameraViewModel>();
            containerBuilder.RegisterType<DebriefViewModel>();
            containerBuilder.RegisterType<ProfileViewModel>();
            containerBuilder.RegisterType<ChangeProfileNameViewModel>();
            containerBuilder.RegisterType<ChangeProfilePasswordViewModel>();
            containerBuilder.RegisterType<HelpViewModel>();
            containerBuilder.RegisterType<FeedbackViewModel>();
            containerBuilder.RegisterType<ManikinInfoViewModel>();
            containerBuilder.RegisterType<SummaryVideoReviewViewModel>();
            containerBuilder.RegisterType<AdjustTrainingSettingsViewModel>();
            containerBuilder.RegisterType<SessionEventInfoViewModel>();
            container = containerBuilder.Build();
        }

        public static T Resolve<T>() where T : class
        {
            // Autofac throws when T is not registered above.
            return container.Resolve<T>();
        }

        public static object GetAutoLocatedViewModel(object view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("Undefined paramter view");
            }

            var viewType = view.GetType();
            // The view model name comes from the view's full name: "A.Views.Pages.X.Foo" becomes
            // "A.ViewModels.X.Foo", then "ViewModel" is appended.
            var viewModelName = viewType.FullName.Replace(".Views.Pages.", ".ViewModels.");
            var viewAssemblyName = viewType.GetTypeInfo().Assembly.FullName;
            // The name is qualified with the view's assembly, so the view model must live in that
            // same assembly; Type.GetType returns null when no such type exists.
            var viewModelType = Type.GetType(
                string.Format(CultureInfo.InvariantCulture, "{0}ViewModel, {1}", viewModelName, viewAssemblyName)
            );

            // A missing type yields null, while a type that exists but is not registered makes
            // Autofac throw.
            return viewModelType == null ? null : container.Resolve(viewModelType);
        }

        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only Elements carry a BindingContext; other bindables are ignored.
            if (!(bindable is Element visual))
            {
                return;
            }

            // The binding context may become null when no view model type matches the view.
            visual.BindingContext = ViewModelLocator.GetAutoLocatedViewModel(visual);
        }
    }
}
