/*
 * Draws a horizontal timeline of cycles and bookmark markers inside the CyclesContainer and
 * BookmarksContainer layouts. Each child is placed by scaling its time value against TotalDuration
 * × 1000 and multiplying by the control's current Width. A redraw can start from a Source change,
 * a TotalDuration change or a size allocation. The property callbacks redraw only after
 * IsSizeAllocated is set, because Width has no usable value before layout. Every redraw clears
 * both containers and rebuilds them. Bookmarks has no change callback, so new bookmarks appear
 * only at the next redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.DataBase.Models;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Controls {
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class DataReviewTimeLineBar : ContentView {
    /// <summary>
    /// Lower bound for a cycle's drawn width, so that very short cycles still show as a sliver.
    /// </summary>
    private const double MinimalWidth = 1;
    private bool isSizeAllocated = false;
    private bool isPopulated = false;
    /// <summary>
    /// Width used for the last redraw. OnSizeAllocated compares against it to detect horizontal
    /// resizes.
    /// </summary>
    private double previousWidth;

    public DataReviewTimeLineBar() { InitializeComponent(); }

    public static readonly BindableProperty SourceProperty
        = BindableProperty.Create(
            propertyName: nameof(Source),
            returnType: typeof(IEnumerable<CycleModel>),
            declaringType: typeof(DataReviewTimeLineBar),
            defaultValue: Enumerable.Empty<CycleModel>(),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: SourceChanged);

    public IEnumerable<CycleModel> Source {
      get => (IEnumerable<CycleModel>)GetValue(SourceProperty);
      set {
        // Assigning an equal value returns early, so no change notification is raised.
        if (Equals(Source, value)) {
          return;
        }

        SetValue(SourceProperty, value);
        OnPropertyChanged();
      }
    }

    public static readonly BindableProperty BookmarksProperty
        = BindableProperty.Create(
            propertyName: nameof(Bookmarks),
            returnType: typeof(IEnumerable<BookmarkModel>),
            declaringType: typeof(DataReviewTimeLineBar),
            defaultValue: Enumerable.Empty<BookmarkModel>(),
            defaultBindingMode: BindingMode.TwoWay);

    public IEnumerable<BookmarkModel> Bookmarks {
      get => (IEnumerable<BookmarkModel>)GetValue(BookmarksProperty);
      set {
        if (Equals(Bookmarks, value)) {
          return;
        }

        SetValue(BookmarksProperty, value);
        OnPropertyChanged();
      }
    }

    public static readonly BindableProperty TotalDurationProperty
        = BindableProperty.Create(
            propertyName: nameof(TotalDuration),
            returnType: typeof(int),
            declaringType: typeof(DataReviewTimeLineBar),
            defaultValue: 0,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: TotalDurationChanged);

    public int TotalDuration {
      get => (int)GetValue(TotalDurationProperty);
      set {
        if (TotalDuration == value) {
          return;
        }

        SetValue(TotalDurationProperty, value);
        OnPropertyChanged();
      }
    }

    //Not a very elegant way but static marginoffset can't access device resources
    private static double marginOffset = Device.RuntimePlatform == "Android" ? 2 : 0;

    public bool IsSizeAllocated {
      get{return isSizeAllocated;}
      set {
        if(isSizeAllocated == value)
          return;
        isSizeAllocated = value;
        OnPropertyChanged();
      }
    }

    public bool IsPopulated {
      get { return isPopulated; }
      set {
        if (isPopulated == value)
          return;
        isPopulated = value;
        OnPropertyChanged();
      }
    }

    public double PreviousWidth
    {
      get { return previousWidth; }
      set {
        if (previousWidth == value)
          return;
        previousWidth = value;
        OnPropertyChanged();
      }
    }
    /// <summary>
    /// Redraws only when the new cycle list is non-empty, the duration is positive and the control
    /// has been sized. Otherwise OnSizeAllocated draws once those conditions hold. Bookmarks are
    /// redrawn too because they share the same time-to-pixel scale.
    /// </summary>
    public static void SourceChanged(BindableObject bindable, object oldValue, object newValue) {
      var view = bindable as DataReviewTimeLineBar;


      if (newValue is IEnumerable<CycleModel> cycles && cycles.Any() && view.TotalDuration > 0 && view.IsSizeAllocated) {
        PopulateWithCycles(view);
        PopulateWithBookmarks(view);
      }
    }
    public static void TotalDurationChanged(BindableObject bindable, object oldValue, object newValue) {
      var view = bindable as DataReviewTimeLineBar;

      // Treats a null new value as 0, which skips the redraw.
      if (((int?)newValue ?? 0) > 0 && view.IsSizeAllocated) {
        PopulateWithCycles(view);
        PopulateWithBookmarks(view);
      }
    }

    protected override void OnSizeAllocated(double width, double height) {
      // NaN sizes arrive before a real layout, so the method ignores them rather than marking the
      // control as sized.
      if (double.IsNaN(width) || double.IsNaN(height))
        return;

      IsSizeAllocated = true;

      //Either populate with cycles after data and size are available or populate when frame is resiezed on widht
      if ((!IsPopulated && TotalDuration > 0) || PreviousWidth != width) {
        PreviousWidth = width;
        IsPopulated = true;
        PopulateWithCycles(this);
        PopulateWithBookmarks(this);
      }


      base.OnSizeAllocated(width, height);
    }

    private static void PopulateWithBookmarks(DataReviewTimeLineBar view) {
      view.BookmarksContainer.Children.Clear();
      
      if(view.Bookmarks == null || !view.Bookmarks.Any())
        return;

      const int iconSize = 16;

      foreach (var bookmark in view.Bookmarks) {
        // Converts the bookmark's timestamp to a pixel offset from the left edge.
        var x = view.ConvertXToActualTransition((long)bookmark.TimeStampInMs);

        var marker = new SvgCachedImage {
          WidthRequest = iconSize,
          HeightRequest = 20,
          HorizontalOptions = LayoutOptions.Start,
          Source = bookmark.Type == BookmarkType.Positive 
          ? EmbeddedResourceHelper.GetSvgSource("SummaryModule.bookmark_green") 
          : EmbeddedResourceHelper.GetSvgSource("SummaryModule.bookmark_red"), 
          TranslationX=x-iconSize/2
        };

        view.BookmarksContainer.Children.Add(marker);
      }

    }

    private static void PopulateWithCycles(DataReviewTimeLineBar view) {
      view.CyclesContainer.Children.Clear();

      if(view.Source == null || !view.Source.Any())
        return;

      CycleModel lastEvent = null;
      foreach (var ev in view.Source) {
        //When the frame size is to small cycle border creates unnecessary gap, so we need to adapt it
        var width = view.ConvertDurationToActualWidth(ev.Duration) - marginOffset;
        // Clamps widths that became tiny or negative after the offset was subtracted.
        if (width < MinimalWidth) width = MinimalWidth;

        View cycle;
        // Example: with the same scale, a StartTime of 30000 gives 30000 / 60000 × 300 = 150
        // pixels from the left.
        var x = view.ConvertXToActualTransition(ev.StartTime);

        // Good cycles are plain rectangles filled with the ColorGood application resource. All
        // other cycles use the SummaryEventBad view.
        if (ev.IsGood) {
          cycle = new Xamarin.Forms.Shapes.Rectangle {
            HorizontalOptions = LayoutOptions.Start,
            WidthRequest = width,
            HeightRequest = 24,
            TranslationX = x,
            Fill = new SolidColorBrush((Color)(Application.Current.Resources["ColorGood"])),
            Margin = 0.0,
            StrokeThickness = 0
          };
          view.CyclesContainer.Children.Add(cycle);
        }
        else {
          cycle = new SummaryEventBad {
            HorizontalOptions = LayoutOptions.Start,
            WidthRequest = width,
            HeightRequest = 24,
            TranslationX = x,
            Margin = new Thickness(0,0, 0, 0)
          };
          view.CyclesContainer.Children.Add(cycle);

          // lastEvent is null only on the first iteration, so a layout pass is forced only when
          // the very first cycle is a bad one.
          if (lastEvent == null) {
            view.ForceLayout();
          }
        }

        // Tracked only for the first-item check above.
        lastEvent = ev;
      }
    }

    /// <summary>
    /// Converts a duration into a pixel width. TotalDuration × 1000 is integer arithmetic, and the
    /// division is done in double because duration is cast first.
    /// </summary>
    private double ConvertDurationToActualWidth(long duration) {
      var viewPortPart = (double)duration / (TotalDuration * 1000);
      return Width * viewPortPart;
    }

    /// <summary>
    /// Uses the same formula as ConvertDurationToActualWidth, applied to a start time or timestamp
    /// to get a horizontal offset.
    /// </summary>
    private double ConvertXToActualTransition(long transition) {
      var viewPortPart = (double)transition / (TotalDuration * 1000);
      return Width * viewPortPart;
    }
  }
}
