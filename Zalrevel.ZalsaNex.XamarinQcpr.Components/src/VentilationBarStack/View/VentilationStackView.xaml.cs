/*
 * Shows ventilations as a row of canvas bars over a limits background inside BaseGridView. Each
 * new bar enters at a fixed offset, and older bars are pushed left and then retired. Bindable
 * property callbacks forward ventilation values, completion, limits and the buffer count to a
 * VentilationViewController created in the constructor, while the public methods act on the bar
 * list. _barList keeps bars newest first, matching the grid children that follow the first one,
 * and SetWaveValue and SetBarColorTo touch only the newest bar. Every bar's horizontal offset is
 * stored in TranslationValue so that a repaint or resize can restore and rescale it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Logging;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationStackView : ContentView, IVentilationStackView
    {
        public static readonly BindableProperty VentilationValueProperty = BindableProperty.Create(
        nameof(VentilationValue), 
        typeof(double), 
        typeof(VentilationStackView), 
            0.0, 
            BindingMode.OneWay, null, OnVentilationValueChanged);

        /// <summary>
        /// Static, so one queue is shared by every VentilationStackView, and Reset on any instance
        /// clears it for all of them.
        /// </summary>
        private static Queue<double> _buffer = new Queue<double>();
        
        /// <summary>
        /// Forwards a value to the controller only when it rises. For example, 0.2 to 0.5 is passed
        /// on with false, while 0.5 to 0.3 or an unchanged value is dropped. Without Limits nothing
        /// is forwarded and an error is logged instead.
        /// </summary>
        private static void OnVentilationValueChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            var ventilationControl = (VentilationStackView) bindable;

            if (ventilationControl.Limits == null)
            {
                Logging.Error("Ventilation Volume StackView", "Limits can not be null, please create new Limits()");
                return;
            }

            if ((double) newValue > (double) oldValue)
            {
                ventilationControl.Controller.UpdateOnVentilationWave((double) newValue, false);
            }
        }
        
        public double VentilationValue
        {
            set => SetValue(VentilationValueProperty, value);
            get => (double) GetValue(VentilationValueProperty);
        }

        public static readonly BindableProperty VentilationCompleteProperty = BindableProperty.Create(
        nameof(VentilationComplete), 
        typeof(bool), 
        typeof(VentilationStackView),
        false,
        BindingMode.OneWay, null, OnVentilationCompleteEvent);

        /// <summary>
        /// Acts only on a change to true: the controller first receives a zero value flagged true,
        /// then its completion handler runs, in that order. A change back to false does nothing.
        /// </summary>
        private static void OnVentilationCompleteEvent(BindableObject bindable, Object oldValue, Object newValue)
        {
            if ((bool) newValue)
            {
                (bindable as VentilationStackView)?.Controller.UpdateOnVentilationWave(0, true);
                (bindable as VentilationStackView)?.Controller.OnVentilationCompleteEvent();
            }
        }

        public bool VentilationComplete
        {
            set => SetValue(VentilationCompleteProperty, value);
            get => (bool) GetValue(VentilationCompleteProperty);
        }

        public static readonly BindableProperty LimitsProperty = BindableProperty.Create(
            nameof(Limits),
            typeof(ILimits),
            typeof(VentilationStackView),
            null,
            BindingMode.OneWay, null, OnLimitsChanged);

        private const float StackWidthHeightRatio = 1f;
        private readonly LinkedList<Bar> _barList = new LinkedList<Bar>();

        private Common.Abstractions.ILimits _limits;
        /// <summary>
        /// Scale last applied to stored bar offsets by OnSizeChanged; it starts at 1 to match
        /// StackWidthHeightRatio.
        /// </summary>
        private double _previousRatio = 1d;
        /// <summary>
        /// Guards the paired removal from the grid and from the list in RemoveLastBar.
        /// </summary>
        private readonly object _lockObj = new object();
        /// <summary>
        /// Fraction of the grid width at which a new bar starts; it also sets the exit distance in
        /// AnimateExitOfLastBar.
        /// </summary>
        private const float BarInitialEntrancePosition = -0.125f;
        private const double TranslationFactor = 0.4583333432674408;
        /// <summary>
        /// CreateVentilationBar retires the oldest bar once the list reaches this count, so two
        /// bars remain after each removal.
        /// </summary>
        private const int NumberOfBarsInTheView = 3;

        /// <summary>
        /// Passes the new limits to the controller; if no controller exists yet, the change is
        /// ignored.
        /// </summary>
        private static void OnLimitsChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            var controller = (bindable as VentilationStackView)?.Controller;
            controller?.SetLimits((ILimits) newValue);
        }
        
        public ILimits Limits
        {
            set => SetValue(LimitsProperty, value);
            get => (ILimits) GetValue(LimitsProperty);
        }
        
        /// <summary>
        /// Default of 3; the callback writes the value straight into the controller's
        /// _bufferVentilationCount.
        /// </summary>
        public static readonly BindableProperty BufferVentilationsWaveCountProperty = BindableProperty.Create(
            nameof(BufferVentilationsWaveCount), 
            typeof(int), 
            typeof(VentilationStackView),
            3,
            BindingMode.OneWay, null, OnBufferCountChanged);

        public int BufferVentilationsWaveCount
        {
            set => SetValue(BufferVentilationsWaveCountProperty, value);
            get => (int) GetValue(BufferVentilationsWaveCountProperty);
        }
        public static readonly BindableProperty IsHiddenBarsProperty = BindableProperty.Create(
            nameof(IsHiddenBars),
            typeof(bool),
            typeof(VentilationStackView),
            false,
            BindingMode.OneWay, null, OnIsHiddenBarsValueChanged);

        private readonly VentilationViewController Controller;
        
        /// <summary>
        /// Shows or hides only the bars already in the list; bars created later read IsHiddenBars
        /// in CreateBar.
        /// </summary>
        private static void OnIsHiddenBarsValueChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            if (!(bindable is VentilationStackView ventilationStack))
                return;
            if (oldValue == newValue)
                return;
            foreach (var bar in ventilationStack._barList)
            {
                bar.IsVisible = !(bool)newValue;
            }
        }
        
        private static void OnBufferCountChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            if (!(bindable is VentilationStackView ventilationStack))
                return;
            
            if (oldValue == newValue)
                return;
            
            ventilationStack.Controller._bufferVentilationCount = (int) newValue;
        }

        public bool IsHiddenBars
        {
            set => SetValue(IsHiddenBarsProperty, value);
            get => (bool) GetValue(IsHiddenBarsProperty);
        }

        /// <summary>
        /// InitializeComponent must run first because BaseGridView and Background are used right
        /// after it; the controller is created last, after the resize handler is attached.
        /// </summary>
        public VentilationStackView()
        {
            InitializeComponent();
            BaseGridView.SetComponentRatio(StackWidthHeightRatio);
            SizeChanged += OnSizeChanged;
            Controller = new VentilationViewController(this);
        }
        
        /// <summary>
        /// _limits is kept apart from the Limits bindable property and is what CreateBar hands to
        /// each new bar, so bars created before this call get null limits.
        /// </summary>
        public void SetLimitsForBackground(ILimits limits)
        {   
            _limits = limits;
            Background.Limits = limits;
            Background.InvalidateSurface();
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // Example: with a previous scale of 1, a grid resized to 300x200 gives ratio 1.5 and
            // factor 1/1.5, so a stored offset of -90 becomes -60. With an empty list
            // _previousRatio is left unchanged, so the next resize with bars scales from the last
            // applied value.
            var ratio = BaseGridView.ChildGrid.Width / BaseGridView.ChildGrid.Height;
            // Wider than tall, offsets are scaled by the ratio. Otherwise they use the stack
            // ratio. Only the change from the last applied scale is applied to stored offsets.
            var newRatio = ratio > 1 ? ratio : StackWidthHeightRatio;
            var factor = _previousRatio / newRatio;
            if (_barList.Count > 0)
                _previousRatio = newRatio;
            // Each stored offset is rescaled and the bar is repainted, since Bar applies
            // TranslationValue to TranslationX in its paint handler.
            _barList.ForEach(b =>
            {
                var translation = b.TranslationValue * factor;
                b.TranslationValue = translation;
                b.InvalidateSurface();
                Console.WriteLine($"Ratio: {ratio}");
                Console.WriteLine($"Stack Ratio: {StackWidthHeightRatio}");
            });
        }
        
        /// <summary>
        /// Only the newest bar, at the front of the list, follows the live value; nothing happens
        /// when there are no bars.
        /// </summary>
        public void SetWaveValue(double value)
        {
           _barList.FirstOrDefault()?.UpdateBarHeight(value);
        }

        /// <summary>
        /// Returns a copy, so callers can keep it across Reset or Replace without seeing the list
        /// change.
        /// </summary>
        public IEnumerable<Bar> GetBars()
        {
            return _barList.ToList();
        }

        /// <summary>
        /// Clears both collections and rebuilds the grid with only its first child. First throws if
        /// the grid has no children.
        /// </summary>
        public void Reset()
        {
            _barList?.Clear();
            _buffer?.Clear();
            var background = BaseGridView.Children.First();
            BaseGridView.Children.Clear();
            BaseGridView.Children.Add(background);
        }

        /// <summary>
        /// Rebuilds the stack from a snapshot: each entry creates a fresh bar and copies its height
        /// and colour into it. Duplicate reaches the new bar because CreateVentilationBar adds it
        /// to the front before its first await. With three or more entries, the oldest bars are
        /// retired just as they would be live.
        /// </summary>
        public void Replace(IEnumerable<Bar> bars)
        {
            Reset();
            if (bars != null && bars.Any())
            {
                bars.ForEach(bar =>
                {
                    CreateVentilationBar();
                    _barList?.FirstOrDefault()?.Duplicate(bar);
                }); 
            }
        }
        
        /// <summary>
        /// Async void, so callers continue as soon as the first await is reached. Existing bars are
        /// pushed before the new bar exists, so the new one keeps its entrance offset. Once a third
        /// bar is added, the oldest animates out and is then removed, leaving two.
        /// </summary>
        public async void CreateVentilationBar()
        {
            DoPushTranslation();
            var bar = CreateBar();
            BaseGridView.Children.Add(bar);
            _barList?.AddFirst(bar);
            if (_barList?.Count < NumberOfBarsInTheView)
                return;
            await AnimateExitOfLastBar();
            RemoveLastBar();
        }
        
        public void SetBarColorTo(SKColor color)
        {
            _barList.FirstOrDefault()?.SetBarColor(color);
        }

        /// <summary>
        /// Moves every existing bar to the same absolute offset over 150 ms without awaiting, and
        /// stores that offset for repaints. Example: a width of 200 gives about -91.7, while a new
        /// bar enters at -25.
        /// </summary>
        private void DoPushTranslation()
        {
            var barListCopy = new LinkedList<Bar>(_barList);
            var translationValue = -TranslationFactor * BaseGridView.ChildGrid.Width;
            
            barListCopy.ForEach(b =>
            {
                b.TranslateTo(translationValue, 0, 150 );
                b.TranslationValue = translationValue;
            });
        }
        private void RemoveLastBar()
        {
            // Does nothing on an empty list or grid; any exception during removal is written to
            // the console and swallowed.
            if (_barList?.Count == 0 || BaseGridView.Children.Count == 0)
                return;
            try
            {
                lock (_lockObj)
                {
                    BaseGridView.Children.Remove(_barList?.Last());
                    _barList?.RemoveLast();
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
        }
        
        /// <summary>
        /// Example: a width of 200 gives a base move of -37.5 and a target of -200 + 37.5 = -162.5.
        /// The bar slides there in 150 ms, then fades to 0.6 opacity in 200 ms, and only then is
        /// the offset stored.
        /// </summary>
        private async Task AnimateExitOfLastBar()
        {
            var lastBar = _barList?.LastOrDefault();
            if (lastBar == null)
                return;

            var totalWidthToMove = BarInitialEntrancePosition * BaseGridView.ChildGrid.Width * 1.5;
            
            var translationValue = -BaseGridView.ChildGrid.Width - totalWidthToMove;

            await lastBar.TranslateTo(translationValue, 0, 150);
            await lastBar.FadeTo(0.6, 200);
            lastBar.TranslationValue = translationValue;
        }
        
        /// <summary>
        /// A new bar gets the limits stored by SetLimitsForBackground, the entrance offset scaled
        /// to the current grid width, and the current hidden state.
        /// </summary>
        private Bar CreateBar()
        {
            var bar =  new Bar
            {
                Limits = _limits,
                TranslationValue = BarInitialEntrancePosition * BaseGridView.ChildGrid.Width,
                IsVisible = !IsHiddenBars
            };

            return bar;
        }
    }
}
