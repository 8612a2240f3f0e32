/*
 * Static helpers drive page navigation on the navigation of the current main page. The redirect
 * overloads get a page, either passed in or resolved from the App container (by type, with Autofac
 * parameters, or by a type name built from module and page name), and all pass it to RedirectTo,
 * which dismisses an open modal and pushes the page without animation. Other helpers restart the
 * stack from a new root, open or close modals, and pop back to a page of a given type.
 */
using Autofac;
using Autofac.Core;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TeamReporter.App.Shared.AOP.Attributes;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Helpers
{
    public static class NavigationHelper
    {
        [AsyncExceptionAspect]
        public static async Task RedirectToPage(Page page)
        {
            await RedirectTo(page);
        }

        [AsyncExceptionAspect]
        public static async Task RedirectToPage<T>(Type pageType)
        {
            await RedirectTo(App.Container.Resolve(pageType));
        }

        [AsyncExceptionAspect]
        public static async Task RedirectToPage(Type pageType, params Parameter[] parameters)
        {
            await RedirectTo(App.Container.Resolve(pageType, parameters));
        }

        [AsyncExceptionAspect]
        public static async Task RedirectToPage(string moduleName, string pageName)
        {
            await RedirectTo(App.Container.Resolve(GetTargetPageTypeByPageName(moduleName, pageName)));
        }

        [AsyncExceptionAspect]
        public static async Task<Page> RestartFromAsync(Page page)
        {
            var navigation = Application.Current.MainPage.Navigation;

            if (navigation.NavigationStack.Any())
            {
                var rootPage = navigation.NavigationStack.First();
                // Putting the new page under the current root and then popping to root leaves it
                // as the only page, e.g. [A,B,C] becomes [P,A,B,C] and then [P].
                navigation.InsertPageBefore(page, rootPage);
                await navigation.PopToRootAsync();
            }
            else
            {
                // With an empty stack the pushed page becomes the root.
                await navigation.PushAsync(page);
            }

            return page;
        }

        [AsyncExceptionAspect]
        public static async Task OpenModal(Page page)
        {
            // if the modal isn't already open
            var navigation = Application.Current.MainPage.Navigation;
            // Compares runtime types, so a second instance of a page class already shown as a
            // modal is not pushed.
            if (!navigation.ModalStack.Any(p => p.GetType() == page.GetType()))
            {
                await navigation.PushModalAsync(page);
            }
        }

        [AsyncExceptionAspect]
        public static async Task CloseModal()
        {
            var navigation = Application.Current.MainPage.Navigation;
            if (navigation.ModalStack.Any(p => p != null))
            {
                await navigation.PopModalAsync();
            }
        }

        [AsyncExceptionAspect]
        public static async Task<T> PopPagesUntil<T>() where T : Page
        {
            var navigation = Application.Current.MainPage.Navigation;

            if (navigation.NavigationStack.Count > 1)
            {
                // When the page just below the top is a T, popping the top reveals it and that
                // page is returned.
                if (PreviousPageIs<T>())
                {
                    await navigation.PopAsync();
                    return (T)navigation.NavigationStack[navigation.NavigationStack.Count - 1];
                }

                // Otherwise the page under the top is removed and the check repeats, e.g.
                // [T,X,Y,Z] goes to [T,X,Z], then [T,Z], then the pop leaves [T].
                navigation.RemovePage(navigation.NavigationStack[navigation.NavigationStack.Count - 2]);
                return await PopPagesUntil<T>();
            }
            else if (Application.Current.MainPage is T)
            {
                // With one page or none on the stack, a fresh T is resolved and pushed if the main
                // page itself is a T.
                return (T)await RedirectTo(App.Container.Resolve(typeof(T)));
            }

            return null;
        }

        public static bool PreviousPageIs<T>()
        {
            var navigation = Application.Current.MainPage.Navigation;
            // The second-to-last entry is the page directly under the visible one.
            if (navigation.NavigationStack.Count > 1 && navigation.NavigationStack[navigation.NavigationStack.Count - 2] is T)
            {
                return true;
            }
            return false;
        }

        [AsyncExceptionAspect]
        private static async Task<Page> RedirectTo(object page)
        {
            var navigation = Application.Current.MainPage.Navigation;

            if (navigation.ModalStack.Count > 0)
                navigation.PopModalAsync();

            await navigation.PushAsync((Page)page, false);

            return (Page)page;
        }

        private static Type GetTargetPageTypeByPageName(string module, string pageName)
        {
            try
            {
                // Module and page name are joined with no separator, so module "Teams." and page
                // "ListPage" give TeamReporter.App.Shared.Views.Teams.ListPage.
                var type = $"TeamReporter.App.Shared.Views.{module}{pageName}";

                return Type.GetType(type);
            }
            catch
            {
                throw;
            }
        }
    }
}
