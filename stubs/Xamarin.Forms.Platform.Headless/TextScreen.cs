// Stand-in for the phone's screen and touch (Xamarin.Forms headless platform): it shows the current page
// as text (type and Title, then its visible labels, buttons, entries, editors, switches, sliders, pickers
// and tappable views, numbered in tree order) after each navigation and on `show`, shows each alert,
// action sheet and prompt with its buttons, and carries out the commands tap, type, toggle, back, show,
// wait, background, foreground and quit, and the answer to an open alert. Like a renderer it marks the shown elements
// platform-enabled, lays the page out on the screen, sends Appearing/Disappearing and creates the items
// of CollectionViews and CarouselViews from their templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Headless
{
    sealed class TextScreen
    {
        const string Help = "commands: tap <n or text>, type <n or placeholder> <text>, toggle <n>, back, show, wait <seconds>, background, foreground, quit";

        readonly MainLoop loop;
        readonly List<Page> shown = new List<Page>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly HashSet<object> hooked = new HashSet<object>();
        readonly Dictionary<ItemsView, List<Element>> realized = new Dictionary<ItemsView, List<Element>>();
        readonly Dictionary<Element, object> itemOf = new Dictionary<Element, object>();
        TextWriter output;
        bool pagePending;
        bool dialogShown;

        public TextScreen(MainLoop loop) => this.loop = loop;

        public bool Quitting { get; private set; }

        public void Reset(TextWriter writer)
        {
            output = writer;
            shown.Clear();
            dialogs.Clear();
            hooked.Clear();
            realized.Clear();
            itemOf.Clear();
            pagePending = dialogShown = Quitting = false;
        }

        public void Print(string text) => output.WriteLine(text);

        public void Quit() => Quitting = true;

        public void SubscribeDialogs()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => dialogs.Add(new Dialog(args)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => dialogs.Add(new Dialog(args)));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => dialogs.Add(new Dialog(args)));
        }

        public void RunUntilIdle()
        {
            var busy = true;
            while (busy)
            {
                busy = false;
                while (loop.RunOne())
                    busy = true;
                if (UpdateShownPages())
                    busy = true;
            }
            if (pagePending)
            {
                pagePending = false;
                PrintPage();
            }
            if (dialogs.Count > 0 && !dialogShown)
            {
                dialogShown = true;
                dialogs[0].Print(this);
            }
        }

        public bool Execute(string line)
        {
            line = (line ?? string.Empty).Trim();
            var space = line.IndexOf(' ');
            var command = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            if (command == "quit")
                Quitting = true;
            else if (dialogs.Count > 0)
                Answer(line);
            else if (command == "show")
                PrintPage();
            else if (command == "tap")
                Tap(rest);
            else if (command == "type")
                Type(rest);
            else if (command == "toggle")
                Toggle(rest);
            else if (command == "back")
                Back();
            else if (command == "background")
                HeadlessPlatform.SendBackground();
            else if (command == "foreground")
                HeadlessPlatform.SendForeground();
            else if (command == "wait" && double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                Wait(TimeSpan.FromSeconds(seconds));
            else if (line.Length > 0)
                Print(Help);
            RunUntilIdle();
            return !Quitting;
        }

        void Wait(TimeSpan span)
        {
            var until = DateTime.UtcNow + span;
            while (!Quitting && DateTime.UtcNow < until)
            {
                RunUntilIdle();
                loop.Wait(until, false);
            }
        }

        // The pages on screen, from the top modal page (or MainPage) down to the current page of each container.
        static List<Page> CurrentPages()
        {
            var pages = new List<Page>();
            var main = Application.Current?.MainPage;
            var page = main == null ? null : main.Navigation.ModalStack.LastOrDefault() ?? main;
            while (page != null)
            {
                pages.Add(page);
                page = page is FlyoutPage flyout ? (flyout.IsPresented ? flyout.Flyout : flyout.Detail) : (page as IPageContainer<Page>)?.CurrentPage;
            }
            return pages;
        }

        bool UpdateShownPages()
        {
            var pages = CurrentPages();
            if (pages.SequenceEqual(shown))
                return false;
            var gone = shown.Where(p => !pages.Contains(p)).Reverse().ToList();
            var come = pages.Where(p => !shown.Contains(p)).ToList();
            shown.Clear();
            shown.AddRange(pages);
            foreach (var page in gone)
                page.SendDisappearing();
            var screen = new Rectangle(Point.Zero, Device.Info.ScaledScreenSize);
            foreach (var page in come)
            {
                Enable(page);
                if (page.Width <= 0)
                    page.Layout(screen);
                page.SendAppearing();
            }
            pagePending = true;
            return true;
        }

        // What a renderer does for each element it shows.
        void Enable(Element element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            if (element is ItemsView itemsView && !realized.ContainsKey(itemsView))
                Realize(itemsView);
            if (element is Page page && hooked.Add(page))
                page.DescendantAdded += (sender, e) => Enable(e.Element);
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Enable(child);
        }

        void Realize(ItemsView itemsView)
        {
            if (!realized.ContainsKey(itemsView))
            {
                itemsView.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == ItemsView.ItemsSourceProperty.PropertyName || e.PropertyName == ItemsView.ItemTemplateProperty.PropertyName)
                        Realize(itemsView);
                };
            }
            if (realized.TryGetValue(itemsView, out var old))
            {
                foreach (var view in old)
                {
                    itemsView.RemoveLogicalChild(view);
                    itemOf.Remove(view);
                }
            }
            // Every item of ItemsSource gets a view at once, and any collection change rebuilds
            // them all, whereas CollectionView and CarouselView create views only for items near
            // the screen and update changed ones in place; IsGrouped is not read, so each group
            // becomes one item through ItemTemplate, where a grouped CollectionView templates the
            // group's members.
            var views = new List<Element>();
            realized[itemsView] = views;
            if (itemsView.ItemsSource is INotifyCollectionChanged observable && hooked.Add(observable))
            {
                observable.CollectionChanged += (sender, e) => { if (itemsView.ItemsSource == sender) Realize(itemsView); };
            }
            foreach (var item in itemsView.ItemsSource ?? Enumerable.Empty<object>())
            {
                var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
                var content = template?.CreateContent();
                var view = content is ViewCell cell ? cell.View : content as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                itemsView.AddLogicalChild(view);
                itemOf[view] = item;
                views.Add(view);
                Enable(view);
            }
        }

        void PrintPage()
        {
            var page = CurrentPages().LastOrDefault();
            if (page == null)
            {
                Print("== (no page)");
                return;
            }
            Print($"== {page.GetType().Name} \"{page.Title}\"");
            var items = Items(page);
            for (var i = 0; i < items.Count; i++)
                Print($"{i + 1,3}. {Describe(items[i])}");
        }

        // The visible elements the screen lists, in tree order; labels inside a tappable view are part of its text.
        List<Element> Items(Page page)
        {
            // Only IsVisible filters the listing: elements below a ScrollView's visible part or
            // outside the 400 x 800 screen are listed and can be tapped or typed into, whereas a
            // phone shows, and a finger reaches, only what lies on screen.
            var items = new List<Element>();
            void Walk(Element element, bool inTappable)
            {
                if (element is VisualElement visual && !visual.IsVisible)
                    return;
                var tappable = IsTappable(element);
                if (tappable || element is Button || element is Entry || element is Editor || element is Switch || element is Slider || element is Picker
                    || element is Label label && !inTappable && !string.IsNullOrEmpty(LabelText(label)))
                    items.Add(element);
                foreach (var child in ((IElementController)element).LogicalChildren)
                    Walk(child, inTappable || tappable);
            }
            Walk(page, false);
            return items;
        }

        bool IsTappable(Element element) =>
            element is View view && !(view is Button) && (view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
            || itemOf.ContainsKey(view) && view.Parent is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None);

        static string LabelText(Label label) => label.FormattedText?.ToString() ?? label.Text;

        static string Text(Element element)
        {
            switch (element)
            {
                case Label label: return LabelText(label);
                case Button button: return string.IsNullOrEmpty(button.Text) ? button.StyleId : button.Text;
                case Entry entry: return entry.Placeholder;
                case Editor editor: return editor.Placeholder;
                case Picker picker: return picker.Title;
                default:
                    var texts = new List<string>();
                    void Collect(Element e)
                    {
                        if (e is VisualElement v && !v.IsVisible)
                            return;
                        if (e is Label l && !string.IsNullOrEmpty(LabelText(l)))
                            texts.Add(LabelText(l));
                        else if (e is Button b && !string.IsNullOrEmpty(b.Text))
                            texts.Add(b.Text);
                        foreach (var child in ((IElementController)e).LogicalChildren)
                            Collect(child);
                    }
                    Collect(element);
                    return texts.Count > 0 ? string.Join(" ", texts) : element.StyleId ?? element.AutomationId ?? element.GetType().Name;
            }
        }

        string Describe(Element element)
        {
            var disabled = element is VisualElement visual && !visual.IsEnabled ? " (disabled)" : string.Empty;
            switch (element)
            {
                case Button button: return $"button \"{Text(button)}\"{disabled}";
                case Entry entry: return $"entry [{entry.Placeholder}] \"{(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}\"{disabled}";
                case Editor editor: return $"editor [{editor.Placeholder}] \"{editor.Text}\"{disabled}";
                case Switch toggle: return $"switch {(toggle.IsToggled ? "on" : "off")}{disabled}";
                case Slider slider: return $"slider {slider.Value.ToString(CultureInfo.InvariantCulture)} ({slider.Minimum.ToString(CultureInfo.InvariantCulture)}..{slider.Maximum.ToString(CultureInfo.InvariantCulture)}){disabled}";
                case Picker picker: return $"picker [{picker.Title}] \"{picker.SelectedItem}\" ({string.Join(" | ", picker.Items)}){disabled}";
                default: return IsTappable(element) ? $"tap \"{Text(element)}\"{disabled}" : $"label \"{Text(element)}\"";
            }
        }

        // Finds an item by its number in the listing or, for tap, by its text (exact, else the one containing it).
        Element Find(string key, Func<Element, bool> accepts)
        {
            var page = CurrentPages().LastOrDefault();
            var items = page == null ? new List<Element>() : Items(page);
            if (int.TryParse(key, out var number))
            {
                if (number >= 1 && number <= items.Count)
                    return items[number - 1];
                Print($"no item {number}");
                return null;
            }
            var candidates = items.Where(accepts).ToList();
            var found = candidates.Where(e => string.Equals(Text(e)?.Trim(), key, StringComparison.OrdinalIgnoreCase)).ToList();
            if (found.Count == 0)
                found = candidates.Where(e => Text(e)?.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            if (found.Count == 1)
                return found[0];
            Print(found.Count == 0 ? $"nothing called \"{key}\"" : $"\"{key}\" names {found.Count} items: use a number");
            return null;
        }

        void Tap(string key)
        {
            var element = Find(key, e => e is Button || IsTappable(e));
            if (element == null)
                return;
            // A Button tap only calls SendClicked, so Pressed and Released are never raised as a
            // finger would raise them; InputTransparent is not checked either, while on a phone
            // such a view lets the touch pass to what lies beneath.
            if (element is VisualElement visual && !visual.IsEnabled)
                Print("that item is disabled");
            else if (element is Button button)
                button.SendClicked();
            else if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                // Each TapGestureRecognizer fires once whatever its NumberOfTapsRequired, so a
                // double-tap recognizer fires here too, while a single tap on a phone fires only
                // those that need one tap.
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    tap.SendTapped(view);
            }
            else if (element is View item && itemOf.TryGetValue(item, out var value) && item.Parent is SelectableItemsView selectable)
            {
                if (selectable.SelectionMode == SelectionMode.Multiple)
                {
                    var selected = selectable.SelectedItems.ToList();
                    if (!selected.Remove(value))
                        selected.Add(value);
                    selectable.SelectedItems = selected;
                }
                else
                    selectable.SelectedItem = value;
            }
            else
                Print("that item cannot be tapped");
        }

        void Type(string rest)
        {
            Element element = null;
            string text = null;
            var space = rest.IndexOf(' ');
            if (space > 0 && int.TryParse(rest.Substring(0, space), out _))
            {
                element = Find(rest.Substring(0, space), e => true);
                text = rest.Substring(space + 1);
            }
            else
            {
                // The longest placeholder (or picker title) that starts the line names the field; the rest is the text.
                var page = CurrentPages().LastOrDefault();
                foreach (var field in page == null ? new List<Element>() : Items(page))
                {
                    var name = field is Entry || field is Editor || field is Picker ? Text(field) : null;
                    if (!string.IsNullOrEmpty(name) && rest.StartsWith(name + " ", StringComparison.OrdinalIgnoreCase)
                        && (element == null || name.Length > Text(element).Length))
                    {
                        element = field;
                        text = rest.Substring(name.Length + 1);
                    }
                }
                if (element == null)
                    Print($"no field named at the start of \"{rest}\"");
            }
            // IsEnabled, and for an Entry or Editor IsReadOnly, are not checked, so a disabled or
            // read-only field still takes the text, unlike on a phone; an Entry or Editor gets the
            // whole text in one assignment, so TextChanged fires once rather than per key and
            // Focused is not raised.
            switch (element)
            {
                case null: return;
                case Entry entry: entry.Text = text; break;
                case Editor editor: editor.Text = text; break;
                case Picker picker:
                    var index = picker.Items.ToList().FindIndex(i => string.Equals(i, text, StringComparison.OrdinalIgnoreCase));
                    if (index < 0)
                        Print($"the picker has no \"{text}\"");
                    else
                        picker.SelectedIndex = index;
                    break;
                // A finger drags the thumb: the drag starts, the value follows, the drag completes.
                case Slider slider when double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value):
                    ((ISliderController)slider).SendDragStarted();
                    slider.Value = Math.Max(slider.Minimum, Math.Min(slider.Maximum, value));
                    ((ISliderController)slider).SendDragCompleted();
                    break;
                default: Print("you cannot type into that item"); break;
            }
        }

        void Toggle(string key)
        {
            // The switch's IsEnabled is not checked, so a disabled switch still flips, while on a
            // phone it ignores the touch.
            if (Find(key, e => e is Switch) is Switch toggle)
                toggle.IsToggled = !toggle.IsToggled;
            else
                Print("that item is not a switch");
        }

        // The hardware back button: the top page handles it (a NavigationPage pops), else a modal page is closed.
        void Back()
        {
            var main = Application.Current?.MainPage;
            if (main == null)
                return;
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if ((modal ?? main).SendBackButtonPressed())
                return;
            if (modal != null)
                main.Navigation.PopModalAsync();
            else
                Print("[back] at the first page: the phone would leave the app");
        }

        void Answer(string line)
        {
            if (!dialogs[0].Answer(line))
            {
                Print($"answer one of: {string.Join(" | ", dialogs[0].Buttons)}");
                return;
            }
            dialogs.RemoveAt(0);
            dialogShown = false;
        }

        sealed class Dialog
        {
            readonly string kind, title, message;
            readonly Func<string, bool> answer;

            public Dialog(AlertArguments args)
            {
                kind = "alert";
                title = args.Title;
                message = args.Message;
                Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList();
                answer = line =>
                {
                    if (Is(line, args.Accept))
                        args.SetResult(true);
                    else if (Is(line, args.Cancel))
                        args.SetResult(false);
                    else
                        return false;
                    return true;
                };
            }

            public Dialog(ActionSheetArguments args)
            {
                kind = "action sheet";
                title = args.Title;
                Buttons = (args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null).ToList();
                answer = line =>
                {
                    var button = Buttons.FirstOrDefault(b => Is(line, b));
                    if (button == null)
                        return false;
                    args.SetResult(button);
                    return true;
                };
            }

            // A prompt takes any line as its text; its cancel button's text cancels it.
            public Dialog(PromptArguments args)
            {
                kind = "prompt";
                title = args.Title;
                message = args.Message + (string.IsNullOrEmpty(args.Placeholder) ? string.Empty : $" [{args.Placeholder}]");
                Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList();
                answer = line =>
                {
                    // InitialValue, MaxLength and Keyboard are not used, though a phone's prompt
                    // starts with the initial text and stops at the maximum length; any line but
                    // the cancel text is the result, so typing the accept button's text returns
                    // that text itself.
                    args.SetResult(Is(line, args.Cancel) ? null : line);
                    return true;
                };
            }

            public List<string> Buttons { get; }

            static bool Is(string line, string button) => button != null && string.Equals(line.Trim(), button.Trim(), StringComparison.OrdinalIgnoreCase);

            public bool Answer(string line) => answer(line);

            public void Print(TextScreen screen)
            {
                screen.Print($"[{kind}] {title}");
                if (!string.IsNullOrEmpty(message))
                    screen.Print("  " + message);
                screen.Print((kind == "prompt" ? "  type the answer, or: " : "  answer: ") + string.Join(" | ", Buttons));
            }
        }
    }
}
