using System;
using System.Linq;
using LibVLCSharp.Forms.Shared;
using LibVLCSharp.Shared;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.ViewModels.SummaryModule;
using TeamReporter.App.Shared.Views.Controls;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;
using Xamarin.Forms;
using Xunit;

namespace TeamReporter.Tests.Debrief
{
    [Collection("Xamarin.Forms")]
    public class VideoPlaybackTests
    {
        [Fact]
        public void TheHighlightPageShowsEachTipAtItsTimeAndItsButtonsMoveBetweenTips()
        {
            var app = DebriefApp.Start("ready_session.json");

            app.Type("tap Check these highlights");
            var page = (SummaryVideoNewPage)app.App.MainPage.Navigation.ModalStack.Last();
            var player = page.FindByName<VideoView>("VideoPlayer").MediaPlayer;
            Assert.True(app.WaitFor(() => player.Time > 5500, 15));

            // The first tip starts at 5 s, after the opening card.
            Assert.Equal(0, page.CurrentTipIndex);
            Assert.Equal(5, page.CurrentTip.StartTimeStamp);
            var first = page.CurrentTip;

            app.Type("tap NextArrowContainer");
            Assert.True(app.WaitFor(() => player.Time >= first.EndTimeStamp * 1000, 5));
            Assert.Equal(1, page.CurrentTipIndex);
            Assert.Equal(first.EndTimeStamp, page.CurrentTip.StartTimeStamp);

            app.Type("tap VideoPlayer");
            Assert.True(app.WaitFor(() => player.State == VLCState.Paused, 5));
            Assert.True(page.Paused);

            var debrief = app.Type("tap StackLayout");
            Assert.Empty(app.App.MainPage.Navigation.ModalStack);
            Assert.StartsWith("== DebriefPage", debrief);
        }

        [Fact]
        public void WithoutAnyVideoTheHighlightPageOffersTheRetryDialog()
        {
            var app = DebriefApp.Start("ready_session.json");
            System.IO.Directory.Delete(System.IO.Path.Combine(app.DataFolder, "files"), true);
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(app.DataFolder, "files"));

            app.Type("tap Check these highlights");
            Assert.True(app.WaitFor(() => app.Screen.ToString().Contains("[alert] Video error"), 5));
            app.Type("Cancel");

            Assert.Empty(app.App.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void TheReviewPageKeepsTheSeekBarTheVideoAndTheChartsInStep()
        {
            var app = DebriefApp.Start("ready_session.json");

            app.Type("tap Analyze your performance");
            var page = (SummaryVideoReviewPage)app.App.MainPage.Navigation.ModalStack.Last();
            var player = page.FindByName<VideoView>("VideoPlayer").MediaPlayer;
            var seekBar = page.FindByName<SeekBarSlider>("SeekBarControl");
            // A tap on the video and a drag of the seek bar before the video has loaded leave the page to load it and play.
            app.Type("tap VideoPlayer");
            app.Type("type " + app.Number("slider") + " 1");
            Assert.True(app.WaitFor(() => player?.Time > 1000, 10));

            // The charts come from the session's events: four ventilations, and the pauses between its cycles.
            Assert.Equal(72, seekBar.Maximum);
            Assert.Equal(4, ((SummaryVideoReviewViewModel)page.BindingContext).VentilationsChartData.Points.Count);
            Assert.NotEmpty(((SummaryVideoReviewViewModel)page.BindingContext).PausesAxisData.Areas);
            Assert.NotEmpty(((SummaryVideoReviewViewModel)page.BindingContext).CompressionsChartData.Paths);
            // The timeline bars: one row a tab, with the session's bookmark on each.
            var bars = Elements(page).OfType<DataReviewTimeLineBar>().ToList();
            Assert.Equal(4, bars.Count);
            Assert.All(bars, bar => Assert.NotEmpty(bar.FindByName<Grid>("CyclesContainer").Children));
            Assert.All(bars, bar => Assert.Single(bar.FindByName<Grid>("BookmarksContainer").Children));

            // The seek bar set to 40 s on the text screen, which drags it as a finger does.
            app.Type("type " + app.Number("slider") + " 40");
            Assert.True(app.WaitFor(() => player.Time >= 40000 && seekBar.Value >= 40, 5));

            var centre = (page.SynchronisationContext.CenterTime - page.VideoStartDate).TotalSeconds;
            Assert.InRange(centre, 40, 42);
            Assert.InRange(seekBar.Value, 40, 42);
            Assert.StartsWith("0:00:4", page.FindByName<Label>("Timer").Text);

            // A pan 60 px to the left in three running updates moves the charts' centre by 60 px of the compressions chart.
            var chart = page.FindByName<View>("CompressionsChart");
            var panned = (View)chart.Parent;
            var pan = (IPanGestureController)panned.GestureRecognizers.OfType<PanGestureRecognizer>().Single();
            var before = page.SynchronisationContext.CenterTime;
            pan.SendPanStarted(panned, 1);
            foreach (var totalX in new[] { -20, -40, -60 })
                pan.SendPan(panned, totalX, 0, 1);
            pan.SendPanCompleted(panned, 1);
            Assert.Equal(60 / (chart.Width * 2) * page.IntervalWindow, (page.SynchronisationContext.CenterTime - before).TotalSeconds, 1);

            // Set after the video has ended, the seek bar plays it again from there.
            app.Type("type " + app.Number("slider") + " 72");
            Assert.True(app.WaitFor(() => player.State == VLCState.Ended, 15));
            app.Type("type " + app.Number("slider") + " 20");
            Assert.True(app.WaitFor(() => player.Time >= 20000, 5), $"at {player.Time} ms");
        }

        static System.Collections.Generic.IEnumerable<Element> Elements(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Elements));
    }
}
