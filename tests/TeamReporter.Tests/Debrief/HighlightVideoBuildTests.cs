/*
 * Checks the debrief's highlight video build through DebriefApp. A started debrief builds the
 * video by itself, a broken source video fails the build and Retry runs it again, a session saved
 * as ready enables the video, and TipsVideoHelper can build twice into the same paths. Each test
 * reads state from SessionRecordingManager.Selected and resolves IDeviceStorageService from the
 * shared container to turn stored file names into local paths, so DebriefApp.Start must run first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Autofac;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.SummaryModule;
using Xunit;
using SharedApp = TeamReporter.App.Shared.App;

namespace TeamReporter.Tests.Debrief
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, which matters here because the app, the
    /// container and the selected session are static.
    /// </summary>
    [Collection("Xamarin.Forms")]
    public class HighlightVideoBuildTests
    {
        [Fact]
        public void TheHighlightVideoOfTheDebriefHoldsTheOpeningCardAndEveryTipBackToBack()
        {
            var app = DebriefApp.Start();
            var session = SessionRecordingManager.Selected;
            // The build runs on a pool thread: listen first, then note the state it may already have reached.
            var states = new List<HightlightVideoState>();
            // The handler runs on whichever thread raises PropertyChanged, hence the lock. It
            // records the current state after every property change, not only state changes, so
            // the list can hold repeats.
            session.PropertyChanged += (s, e) => { lock (states) states.Add(session.HightlightVideoState); };
            // Inserting at 0 keeps the state seen at subscription first, even if the handler has
            // already added an entry.
            lock (states) states.Insert(0, session.HightlightVideoState);

            // The recorded states become the failure message, so a timeout shows how far the build
            // got.
            Assert.True(app.WaitFor(() => session.HightlightVideoState == HightlightVideoState.Ready, 25), string.Join(",", states));

            var score = session.CurrentSessionStatistic.SummaryStatisticTotalScore;
            var tips = session.GetSummaryVideoTips(score.CprScore, score.FlowFraction);
            var highlights = SharedApp.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(session.CurrentSessionData.HighlightVideoFilePath);
            // Proccessing must appear, either at subscription or through an event, so a build
            // really ran.
            Assert.Contains(HightlightVideoState.Proccessing, states);
            Assert.Contains(tips, t => t.IsVideoTip);
            // The page lays the first tip at 5 s (after the opening card) and each next one where the last ends.
            Assert.Equal(5 + tips.Sum(t => t.Duration), TestProcesses.Duration(highlights), 0);
        }

        [Fact]
        public void AnFFmpegErrorFailsTheBuildAndTheDebriefOffersRetryWhichBuildsAgain()
        {
            var app = DebriefApp.Start(brokenVideo: true);
            var session = SessionRecordingManager.Selected;
            // This waits for the first failure before subscribing, so the list below holds only
            // what the retry produces.
            Assert.True(app.WaitFor(() => session.HightlightVideoState == HightlightVideoState.Failed, 20));

            var states = new List<HightlightVideoState>();
            session.PropertyChanged += (s, e) => states.Add(session.HightlightVideoState);
            app.Type("tap Retry");
            Assert.True(app.WaitFor(() => session.HightlightVideoState == HightlightVideoState.Failed, 20));

            // An exact match means the retry raised exactly two property changes: one while
            // processing and one on failure.
            Assert.Equal(new[] { HightlightVideoState.Proccessing, HightlightVideoState.Failed }, states);
        }

        [Fact]
        public void ADebriefOpenedWithAReadyHighlightVideoEnablesIt()
        {
            // This session file opens the debrief with a highlight video that is already built.
            var app = DebriefApp.Start("ready_session.json");

            // The debrief's view model is the binding context of the top page of the navigation
            // stack.
            var debrief = (DebriefViewModel)app.App.MainPage.Navigation.NavigationStack.Last().BindingContext;

            Assert.True(debrief.IsHightlightVideoEnabled);
        }

        [Fact]
        public void ASecondBuildRewritesItsCardsAndTipTextsWithQuotesAndColonsComeOut()
        {
            // Only the container and the selected session are needed here; the returned app is
            // unused.
            DebriefApp.Start("ready_session.json");
            var video = SharedApp.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath);
            // A Start/Info card lasting 2 s with the given text.
            TipModel Card(string text) => new TipModel { TipType = TipType.Start, MessageType = TipMessageType.Info, Message = text, Duration = 2 };

            var first = TipsVideoHelper.ProcessTipsToVideo("again", video, new[] { Card("Don't stop: push hard") });
            // The second returned file is read now, before the second build writes over it.
            var firstCard = File.ReadAllBytes(first[1]);
            var second = TipsVideoHelper.ProcessTipsToVideo("again", video, new[] { Card("Rate: 110 /min, that's it") });

            // Both builds with the same name return the same paths, so the second build overwrites
            // the first one's files.
            Assert.Equal(first, second);
            // Different bytes show that the card was rebuilt from the new text; both texts contain
            // colons and an apostrophe.
            Assert.NotEqual(firstCard, File.ReadAllBytes(second[1]));
            // 5 s of opening card plus the single 2 s card gives 7 s.
            Assert.Equal(5 + 2, TestProcesses.Duration(TipsVideoHelper.ToHighlightsPath(video)), 0);
        }
    }
}
