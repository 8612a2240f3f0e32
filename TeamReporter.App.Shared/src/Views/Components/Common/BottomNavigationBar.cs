/*
 * Builds a bottom navigation bar as a grid with a 1-unit top row and a 50-unit row that holds one
 * equal-width column per menu item. Each item becomes a stack of an SVG icon and a label, and data
 * triggers switch the icon source and text color from the item's IsActive and IsDisabled values.
 * Populate rebuilds all children and columns. It runs when MenuItems is set, when the binding
 * context changes, and on every change of a collection that raises CollectionChanged, because the
 * property-changing callback moves that handler from the old collection to the new one. Tapping an
 * item raises ItemTapped with its view, the item and its column index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.Common;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components.Common
{
	public class BottomNavigationBar : Grid
	{
		/// <summary>
		/// Items are placed in row 1, below the 1-unit row 0, and zero padding and spacing let the
		/// columns touch edge to edge.
		/// </summary>
		public BottomNavigationBar()
		{
			RowDefinitions.Add(
				new RowDefinition
				{
					Height = 1
				});
			RowDefinitions.Add(
				new RowDefinition
				{
					Height = 50
				});
			this.Padding = 0;
			this.ColumnSpacing = 0;
			this.RowSpacing = 0;
			this.HeightRequest = 50;
		}

		/// <summary>
		/// The changing callback receives both the old and the new value before the new one is
		/// stored, which lets ItemsSourceChanging move the CollectionChanged subscription.
		/// </summary>
		public static readonly BindableProperty MenuItemsProperty = BindableProperty.Create(
		  "MenuItems",
		  typeof(IEnumerable<MenuItemModel>),
		  typeof(BottomNavigationBar),
		  null,
		  BindingMode.OneWay,
		  propertyChanging: ItemsSourceChanging
		  );

		public event EventHandler<ItemTappedEventArgs> ItemTapped;

		public IEnumerable<MenuItemModel> MenuItems
		{
			get => (IEnumerable<MenuItemModel>)this.GetValue(MenuItemsProperty);
			set
			{
				// Assigning the same instance returns early, so no rebuild happens.
				if (Equals(this.MenuItems, value))
				{
					return;
				}

				this.SetValue(MenuItemsProperty, value);
				// The raised name matches MenuItemsProperty.PropertyName, so OnPropertyChanged
				// calls Populate.
				OnPropertyChanged(nameof(this.MenuItems));
			}
		}

		public void Populate()
		{
			// With a null MenuItems nothing is cleared, so the previously built children stay on
			// screen.
			if (this.MenuItems != null)
			{
				this.Children.Clear();
				this.ColumnDefinitions.Clear();
				this.GenerateColumns();
				// The list snapshot fixes each item's index, and the tap closure captures both
				// item and index, so the third item sits in column 2 and reports index 2 when
				// tapped.
				var items = this.MenuItems.ToList();
				foreach (var item in items)
				{
					var indexOfItemInCollection = items.IndexOf(item);
					var content = this.GetMenuItemTemplate(item);
					if (content != null)
					{
						Grid.SetRow(content, 1);
						Grid.SetColumn(content, indexOfItemInCollection);
						this.Children.Add(content);
						content.GestureRecognizers.Add(new TapGestureRecognizer
						{
							Command = new Command(() =>
							{
								// The sender is the item's StackLayout.
								ItemTapped?.Invoke(
									content,
									new ItemTappedEventArgs(content, item, indexOfItemInCollection));
							})
						});
					}
				}
			}
		}

		/// <summary>
		/// This runs for every property change, including bindable values stored through SetValue,
		/// but only the MenuItems name triggers a rebuild.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == MenuItemsProperty.PropertyName ||
				propertyName == MenuItemsProperty.PropertyName)
			{
				Populate();
			}
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			Populate();
		}

		private static void ItemsSourceChanging(BindableObject bindable, object oldValue, object newValue)
		{
			// Detaching from the old collection stops its later changes from rebuilding this bar
			// after it has been replaced.
			if (oldValue != null && oldValue is INotifyCollectionChanged)
			{
				((INotifyCollectionChanged)oldValue).CollectionChanged -= ((BottomNavigationBar)bindable).OnCollectionChanged;
			}

			if (newValue != null && newValue is INotifyCollectionChanged)
			{
				((INotifyCollectionChanged)newValue).CollectionChanged += ((BottomNavigationBar)bindable).OnCollectionChanged;
			}
		}

		/// <summary>
		/// Every kind of change, such as an add, remove or reset, rebuilds the whole bar instead of
		/// patching it.
		/// </summary>
		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			Populate();
		}

		private void GenerateColumns()
		{
			// A ColumnDefinition defaults to star width, so the columns share the width equally,
			// for example four items at a quarter each.
			var numberOfColumns = this.MenuItems.Count();
			for (var i = 0; i < numberOfColumns; ++i)
			{
				this.ColumnDefinitions.Add(new ColumnDefinition());
			}
		}

		private View GetMenuItemTemplate(MenuItemModel item)
		{
			var stackLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};

			// IconSource is the starting icon until the triggers below replace it.
			var svgIcon = new SvgCachedImage
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HeightRequest = 20,
				WidthRequest = 20,
				Source = item.IconSource,
				Margin = new Thickness(0, 7, 0, 0)
			};

			var normalIcon = new Setter[]
			{
				new Setter
				{
					Property = CachedImage.SourceProperty,
					Value = item.IconSource
				}
			};

			var activeIcon = new Setter[]
			{
				new Setter
				{
					Property = CachedImage.SourceProperty,
					Value = item.ActiveIconSource
				}
			};

			var disabledIcon = new Setter[]
			{
				new Setter
				{
					Property = CachedImage.SourceProperty,
					Value = item.DisabledIconSource
				}
			};

			// The trigger value is compared as text, and bool.ToString() yields "True" or "False".
			// Triggers that hold at the start apply in this order and the last one wins, so the
			// not-disabled one comes first and leaves an active item its active icon.
			svgIcon.Triggers.Add(this.GetDataTrigger<SvgCachedImage>(nameof(MenuItemModel.IsDisabled), item, false.ToString(), normalIcon));
			svgIcon.Triggers.Add(this.GetDataTrigger<SvgCachedImage>(nameof(MenuItemModel.IsActive), item, true.ToString(), activeIcon));
			svgIcon.Triggers.Add(this.GetDataTrigger<SvgCachedImage>(nameof(MenuItemModel.IsActive), item, false.ToString(), normalIcon));
			svgIcon.Triggers.Add(this.GetDataTrigger<SvgCachedImage>(nameof(MenuItemModel.IsDisabled), item, true.ToString(), disabledIcon));

			var menuItemLabel = new Label
			{
				FontSize = 12,
				Margin = new Thickness(0, 0, 0, 6),
				HorizontalOptions = LayoutOptions.Center
			};

			// The explicit source binds Title straight to the item, independent of the bar's
			// BindingContext.
			menuItemLabel.SetBinding(Label.TextProperty, new Binding(nameof(MenuItemModel.Title), source: item));

			var primaryColor = new Setter[]
			{
				new Setter
				{
					Property = Label.TextColorProperty,
					Value = StyleHelper.GetColor("ColorPrimary")
				}
			};

			var blackColor = new Setter[]
			{
				new Setter
				{
					Property = Label.TextColorProperty,
					Value = StyleHelper.GetColor("ColorBlack")
				}
			};

			var disabledTextColor = new Setter[]
			{
				new Setter
				{
					Property = Label.TextColorProperty,
					Value = StyleHelper.GetColor("ColorDisabledText")
				}
			};

			// These follow the same order as the icon triggers, so a disabled item ends with the
			// disabled text color.
			menuItemLabel.Triggers.Add(this.GetDataTrigger<Label>(nameof(MenuItemModel.IsDisabled), item, false.ToString(), blackColor));
			menuItemLabel.Triggers.Add(this.GetDataTrigger<Label>(nameof(MenuItemModel.IsActive), item, true.ToString(), primaryColor));
			menuItemLabel.Triggers.Add(this.GetDataTrigger<Label>(nameof(MenuItemModel.IsActive), item, false.ToString(), blackColor));
			menuItemLabel.Triggers.Add(this.GetDataTrigger<Label>(nameof(MenuItemModel.IsDisabled), item, true.ToString(), disabledTextColor));

			stackLayout.Children.Add(svgIcon);
			stackLayout.Children.Add(menuItemLabel);
			return stackLayout;
		}

		/// <summary>
		/// The binding has an explicit source, so the trigger follows the given item rather than
		/// the target's BindingContext.
		/// </summary>
		private DataTrigger GetDataTrigger<T>(string bindingProperty, object source, string value, Setter[] setters)
		{
			var trigger = new DataTrigger(typeof(T))
			{
				Binding = new Binding(bindingProperty, source: source),
				Value = value
			};

			foreach (var setter in setters)
			{
				trigger.Setters.Add(setter);
			}

			return trigger;
		}
	}
}
