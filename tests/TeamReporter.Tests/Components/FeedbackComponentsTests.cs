/*
 * Drives the QCPR feedback views on the headless Xamarin.Forms platform. Each test sets the inputs
 * a view binds to (depth, rate, hand position, ventilation volume, inactivity) and checks which
 * named parts become visible. Timed steps are allowed to run with the platform's "wait" command or
 * RunUntilIdle, and the ventilation bar is rendered to a bitmap so its colour can be sampled.
 */
using System.Linq;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Headless;
using Xunit;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Model.Enums;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.View;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.View;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.View;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.View;

namespace TeamReporter.Tests.Components
{
    /// <summary>
    /// Being in the "Headless platform" collection keeps these tests from running in parallel with
    /// the other tests of that collection.
    /// </summary>
    [Collection("Headless platform")]
    public class FeedbackComponentsTests
    {
        public FeedbackComponentsTests()
        {
            // Every test re-initialises the platform before building its view; output goes to
            // TextWriter.Null because no test here reads the screen.
            HeadlessPlatform.Init(System.IO.TextWriter.Null);
        }

        /// <summary>
        /// Looks up the child by its x:Name; a name the view lacks gives null and throws here,
        /// rather than reading as hidden.
        /// </summary>
        private static bool Shown(Element view, string name)
        {
            return view.FindByName<VisualElement>(name).IsVisible;
        }

        [Fact]
        public void The_compression_stack_follows_the_depth_within_its_limits()
        {
            // Limits: event detection from 10 mm, target 50..60 mm.
            var view = new CompressionViewStack { Limits = new Limits() };

            // 20 mm is past the 10 mm detection point but short of the 50 mm target, so only the
            // slider shows.
            view.CompressionValue = 20;
            Assert.True(Shown(view, "CompressionSlider"));

            view.CompressionValue = 55;
            Assert.False(Shown(view, "CompressionSlider"));
            Assert.True(Shown(view, "CompressionBottomTargetAchieved"));

            // 65 mm passes the 60 mm upper limit, so the target mark goes and the too-deep bar
            // shows.
            view.CompressionValue = 65;
            Assert.False(Shown(view, "CompressionBottomTargetAchieved"));
            Assert.True(Shown(view, "CompressionTooDeepBar"));

            // Inactivity hides these parts whatever the last depth was.
            view.Inactivity = true;
            Assert.False(Shown(view, "CompressionTooDeepBar"));
            Assert.False(Shown(view, "CompressionSlider"));
        }

        /// <summary>
        /// A minimal IFeedback, so the test can hand the view a chosen feedback kind and level.
        /// </summary>
        private class Feedback : IFeedback
        {
            public CompressionStackFeedback CompressionStackFeedback { get; set; }
            public int FeedbackLevel { get; set; }
        }

        [Fact]
        public void The_too_shallow_feedback_shows_the_bottom_arrow_only()
        {
            var view = new CompressionViewStack { Limits = new Limits() };

            view.Feedback = new Feedback { CompressionStackFeedback = CompressionStackFeedback.FeedbackCompressionTooShallow, FeedbackLevel = 1 };

            Assert.True(Shown(view, "CompressionBottomArrow"));
            Assert.False(Shown(view, "CompressionTopArrow"));
        }

        [Fact]
        public void A_rate_given_before_the_limits_leaves_the_needle_alone()
        {
            var view = new RateStackView();

            view.RateValue = 110;
            // 0.6 s is longer than the needle's 250 ms turn, so any animation started by the rate
            // would have ended before the asserts.
            HeadlessPlatform.Execute("wait 0.6");

            Assert.Equal(0, view.FindByName<VisualElement>("RateNeedle").Rotation);
            Assert.False(Shown(view, "RateNeedle"));
        }

        [Fact]
        public void The_rate_gauge_turns_its_needle_and_lights_the_zone_of_the_rate()
        {
            var view = new RateStackView { RateLimits = new Limits { LowerLimit = 100, UpperLimit = 120, MaxLimit = 220 } };

            // The needle turns in 250 ms, then the zone of its angle lights.
            view.RateValue = 110;
            HeadlessPlatform.Execute("wait 0.6");
            // The third argument compares to three decimal places, since the rotation is a double
            // set by the animation.
            Assert.Equal(90, view.FindByName<VisualElement>("RateNeedle").Rotation, 3);
            Assert.True(Shown(view, "RateNeedle"));
            Assert.True(Shown(view, "GoodRateBase"));
            Assert.True(Shown(view, "GoodRate"));

            // 60 is below the lower limit of 100, so the lower zone lights and the good zone goes
            // dark.
            view.RateValue = 60;
            HeadlessPlatform.Execute("wait 0.6");
            Assert.True(Shown(view, "RateBottomTarget"));
            Assert.False(Shown(view, "GoodRate"));

            view.Inactivity = true;
            Assert.False(Shown(view, "RateBottomTarget"));
            Assert.False(Shown(view, "RateNeedle"));
            Assert.False(Shown(view, "GoodRateBase"));
        }

        [Fact]
        public void The_hand_position_shows_bad_then_good_and_clears_on_inactivity()
        {
            // A 100 ms animation time keeps the fades short enough to end within the wait at the
            // close of the test.
            var view = new HandPositionStackView { AnimationTime = 100 };

            view.IsGoodHandPosition = false;
            Assert.True(Shown(view, "BadHandPosition"));

            view.IsGoodHandPosition = true;
            Assert.False(Shown(view, "BadHandPosition"));
            Assert.True(Shown(view, "GoodHandPosition"));

            view.Inactivity = true;
            Assert.False(Shown(view, "GoodHandPosition"));
            Assert.False(Shown(view, "BadHandPosition"));
            // Lets the fade of the good icon end, which the test waits for.
            HeadlessPlatform.Execute("wait 0.4");
        }

        [Fact]
        public void A_ventilation_bar_is_coloured_by_the_volume_it_reached()
        {
            var view = new VentilationStackView
            {
                Limits = new Limits { MinimumValueForEventDetection = 50, LowerLimit = 400, UpperLimit = 600, MaxLimit = 1000 }
            };

            // A wave counts once three samples rise: first in the target band, then above it.
            foreach (var volume in new double[] { 100, 200, 450, 500, 550 })
                view.VentilationValue = volume;
            // The rising samples make one wave, so exactly one bar exists. Layout gives it a 100
            // by 100 size so the snapshot has pixels to sample.
            var bar = view.GetBars().Single();
            bar.Layout(new Rectangle(0, 0, 100, 100));
            Assert.Equal(SKColor.Parse("#419D55"), BarColour(bar));

            foreach (var volume in new double[] { 650, 700, 750 })
                view.VentilationValue = volume;
            // Marking the ventilation complete and running until idle lets the same single bar
            // take the colour of the highest volume, 750, which is above the 600 limit.
            view.VentilationComplete = true;
            HeadlessPlatform.RunUntilIdle();
            Assert.Equal(SKColor.Parse("#E97116"), BarColour(bar));
            Assert.Single(view.GetBars());
        }

        /// <summary>
        /// Repaints the bar and samples one pixel inside it. With the 1000 maximum spread over 100
        /// pixels, 550 reaches about y = 45 and 750 about y = 26, so (90, 60) lies inside the bar
        /// for both readings.
        /// </summary>
        private static SKColor BarColour(SkiaSharp.Views.Forms.SKCanvasView bar)
        {
            // The bar grows up from the bottom right corner; 750 of 1000 reaches about y = 26.
            bar.InvalidateSurface();
            using (var image = bar.Snapshot())
            using (var bitmap = SKBitmap.FromImage(image))
                return bitmap.GetPixel(90, 60);
        }
    }
}
