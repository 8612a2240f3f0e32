/*
 * A horizontal row of two labels, a name and a value, whose text, font size and style are bound to
 * this control's own bindable properties. Each property setter stores the value through SetValue
 * and then raises OnPropertyChanged. The override reacts to StyleKey by looking the key up in
 * application resources and applying that style to both labels.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class InfoRow : StackLayout
    {
        public static readonly BindableProperty InfoNameProperty = BindableProperty.Create(
            propertyName: "InfoName",
            returnType: typeof(string),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay,
            declaringType: typeof(InfoRow));

        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            propertyName: "Text",
            returnType: typeof(string),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay,
            declaringType: typeof(InfoRow));

        public static readonly BindableProperty StyleKeyProperty = BindableProperty.Create(
            propertyName: "StyleKey",
            returnType: typeof(string),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay,
            declaringType: typeof(InfoRow));

        /// <summary>
        /// FontSize is stored as a string defaulting to "16" and is bound onto each label's
        /// FontSize.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            propertyName: "FontSize",
            returnType: typeof(string),
            defaultValue: "16",
            defaultBindingMode: BindingMode.OneWay,
            declaringType: typeof(InfoRow));

        public InfoRow()
        {
            Orientation = StackOrientation.Horizontal;
            var infoName = new Label { FontSize = 16 };
            // The bindings use this control as their source, so the labels follow InfoRow's
            // properties rather than an inherited BindingContext.
            infoName.SetBinding(Label.TextProperty, new Binding("InfoName", BindingMode.Default, source: this));
            infoName.SetBinding(Label.FontSizeProperty, new Binding("FontSize", BindingMode.Default, source: this));
            infoName.SetBinding(Label.StyleProperty, new Binding("StyleKey", BindingMode.Default, source: this));

            var text = new Label { FontSize = 16 };
            text.SetBinding(Label.TextProperty, new Binding("Text", BindingMode.Default, source: this));
            text.SetBinding(Label.FontSizeProperty, new Binding("FontSize", BindingMode.Default, source: this));
            text.SetBinding(Label.StyleProperty, new Binding("StyleKey", BindingMode.Default, source: this));

            // Adding them in this order puts the name label left of the value label;
            // OnPropertyChanged casts every child to Label, so only labels may be added.
            Children.Add(infoName);
            Children.Add(text);
        }

        public string InfoName
        {
            set
            {
                // An ordinal comparison skips SetValue and the notification when the value is
                // unchanged; for example, setting "Goals" twice does nothing the second time.
                if (String.Equals(InfoName, value, StringComparison.Ordinal)) return;
                SetValue(InfoNameProperty, value);
                // CallerMemberName fills in "InfoName" here, and SetValue has already run, so
                // handlers read the new value.
                OnPropertyChanged();
            }
            get { return (string)GetValue(InfoNameProperty); }
        }

        public string Text
        {
            set
            {
                if (String.Equals(Text, value, StringComparison.Ordinal)) return;
                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
            get { return (string)GetValue(TextProperty); }
        }

        public string FontSize
        {
            set
            {
                if (String.Equals(FontSize, value, StringComparison.Ordinal)) return;
                SetValue(FontSizeProperty, value);
                OnPropertyChanged();
            }
            get { return (string)GetValue(FontSizeProperty); }
        }

        public string StyleKey
        {
            set
            {
                // The same pattern applies here, but the name passed is "StyleKey", which triggers
                // the style update in OnPropertyChanged.
                if (String.Equals(StyleKey, value, StringComparison.Ordinal)) return;
                SetValue(StyleKeyProperty, value);
                OnPropertyChanged();
            }
            get { return (string)GetValue(StyleKeyProperty); }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only a StyleKey change restyles the labels; StyleKey already holds the new value
            // because the setter calls SetValue first.
            if (propertyName == StyleKeyProperty.PropertyName)
            {
                // Each label gets the style looked up by key in Application.Current.Resources, so
                // the key must exist there, and both labels end up with the same style.
                foreach (var child in Children)
                {
                    ((Label)child).Style = (Style)Application.Current.Resources[StyleKey];
                }
            }
        }
    }
}
