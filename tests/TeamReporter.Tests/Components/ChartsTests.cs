/*
 * Renders Zalrevel charts and axes on the Xamarin.Forms headless platform and checks single pixels
 * of their snapshots to see where data lands. A chart and an axis bound to the same
 * FixedCanvasSynchronisationContext share its time window, which maps time to x. The chart maps
 * values to y, counted up from the bottom. HeadlessPlatform.RunUntilIdle runs after layout or any
 * change so that pending drawing is done before a snapshot. The collection attribute keeps these
 * tests from running in parallel with others in the same collection.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Headless;
using Xunit;
using Zalrevel.Life.Charts;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Zalrevel.Life.Charts.Abstractions.Chart;

namespace TeamReporter.Tests.Components
{
    [Collection("Headless platform")]
    public class ChartsTests
    {
        private static readonly DateTime Start = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

        public ChartsTests()
        {
            // Each test instance initialises the platform again, with its output discarded.
            HeadlessPlatform.Init(System.IO.TextWriter.Null);
        }

        /// <summary>
        /// Takes a snapshot of the whole canvas and reads one pixel of it as a bitmap.
        /// </summary>
        private static SKColor PixelAt(SkiaSharp.Views.Forms.SKCanvasView view, int x, int y)
        {
            using (var image = view.Snapshot())
            using (var bitmap = SKBitmap.FromImage(image))
                return bitmap.GetPixel(x, y);
        }

        /// <summary>
        /// Builds a 200 x 100 chart with a flat path at value 50 from 0 to 10 s, red points at 5 s
        /// and at 11 s, the second outside the first window, and a lime area over 1..2 s.
        /// </summary>
        private static Chart CreateChart(FixedCanvasSynchronisationContext context)
        {
            var path = new ChartPath();
            path.Add(new ChartPoint(Start, 50));
            path.Add(new ChartPoint(Start.AddSeconds(10), 50));
            var chart = new Chart
            {
                CanvasSynchronisationContext = context,
                ChartStyle = new XamlChartStyle
                {
                    GridStyle = GridStyle.None,
                    PathLineShape = ChartPathLineShape.Linear,
                    PathLineColor = Color.Blue,
                    PathLineStrokeWidth = 4,
                    PointColor = Color.Red,
                    PointRadius = 6,
                    AreaFillColor = Color.Lime,
                    AreaBorderSides = BorderSide.None
                },
                ChartData = new ChartData
                {
                    Paths = new List<IChartPath> { path },
                    Points = new List<IChartPoint> { new ChartPoint(Start.AddSeconds(5), 80), new ChartPoint(Start.AddSeconds(11), 80) },
                    Areas = new List<IChartArea> { new ChartArea(Start.AddSeconds(1), Start.AddSeconds(2)) }
                }
            };
            // 200 x 100 px over 10 s and values 0..100: 20 px a second, 1 px a value.
            chart.Layout(new Rectangle(0, 0, 200, 100));
            return chart;
        }

        [Fact]
        public void A_chart_and_an_axis_put_their_data_where_it_belongs()
        {
            var context = new FixedCanvasSynchronisationContext(Start, Start.AddSeconds(10));
            var chart = CreateChart(context);
            var axis = new Axis
            {
                CanvasSynchronisationContext = context,
                AxisStyle = new XamlAxisStyle
                {
                    BarPosition = AxisBarPosition.Center,
                    BarColor = Color.Blue,
                    AreaColor = Color.Lime,
                    PointColor = Color.Red,
                    PointRadius = 4
                },
                AxisData = new AxisData
                {
                    Areas = new List<IAxisArea> { new AxisArea(Start.AddSeconds(6), Start.AddSeconds(8)) },
                    Points = new List<IAxisPoint> { new AxisPoint(Start.AddSeconds(3)) }
                }
            };
            // The axis is 200 x 40 over the same 10 s, so 20 px a second, with its centre line at
            // y 20.
            axis.Layout(new Rectangle(0, 0, 200, 40));
            HeadlessPlatform.RunUntilIdle();

            // The path runs along value 50, the point sits at 5 s and 80, the area covers 1..2 s.
            Assert.Equal(SKColors.Blue, PixelAt(chart, 150, 50));
            // 5 s at 20 px a second is x 100, and value 80 is 20 px below the top.
            Assert.Equal(SKColors.Red, PixelAt(chart, 100, 20));
            // x 30 is 1.5 s, inside the area, while x 150 at 7.5 s lies outside it and stays
            // transparent.
            Assert.Equal(SKColors.Lime, PixelAt(chart, 30, 90));
            Assert.Equal(SKColors.Empty, PixelAt(chart, 150, 90));

            // The bar runs along the middle, the area band around it covers 6..8 s, the point 3 s.
            Assert.Equal(SKColors.Blue, PixelAt(axis, 10, 20));
            // x 140 is 7 s, inside the 6..8 s band, and x 100 at 5 s is outside it.
            Assert.Equal(SKColors.Lime, PixelAt(axis, 140, 10));
            Assert.Equal(SKColors.Empty, PixelAt(axis, 100, 10));
            // The point at 3 s is at x 60; y 17 lies within its 4 px radius of the centre line.
            Assert.Equal(SKColors.Red, PixelAt(axis, 60, 17));
        }

        [Fact]
        public void An_area_cut_off_below_the_value_range_gets_its_top_border_at_its_maximum_and_none_along_the_cut()
        {
            var chart = CreateChart(new FixedCanvasSynchronisationContext(Start, Start.AddSeconds(10)));
            ((XamlChartStyle)chart.ChartStyle).AreaBorderSides = BorderSide.Top | BorderSide.Bottom;
            var area = (ChartArea)chart.ChartData.Areas[0];
            // Min -50 lies below the 0..100 range, so the area is cut at the bottom edge; Max 60
            // maps to y 40.
            area.Min = -50;
            area.Max = 60;
            HeadlessPlatform.RunUntilIdle();

            // The area covers 1..2 s and values up to 60, 40 px from the top; its border is orange.
            Assert.Equal(new SKColor(233, 113, 22), PixelAt(chart, 30, 40));
            // Three pixels above the cut edge is still fill, since no bottom border is drawn where
            // the area is cut.
            Assert.Equal(SKColors.Lime, PixelAt(chart, 30, 97));
        }

        [Fact]
        public void Moving_a_fixed_context_redraws_all_its_canvases_at_the_new_window()
        {
            var context = new FixedCanvasSynchronisationContext(Start, Start.AddSeconds(10));
            var first = CreateChart(context);
            var second = CreateChart(context);
            HeadlessPlatform.RunUntilIdle();

            // 2.5 s later the point at 5 s moves 50 px to the left on both charts, and the point at
            // 11 s, out of view before, is drawn at once.
            context.Set(Start.AddSeconds(2.5), Start.AddSeconds(12.5));
            HeadlessPlatform.RunUntilIdle();

            foreach (var chart in new[] { first, second })
            {
                Assert.Equal(SKColors.Red, PixelAt(chart, 50, 20));
                // x 100, where the point was before the move, no longer shows red.
                Assert.NotEqual(SKColors.Red, PixelAt(chart, 100, 20));
                // The point at 11 s now sits at (11 - 2.5) x 20 = 170 px.
                Assert.Equal(SKColors.Red, PixelAt(chart, 170, 20));
            }
        }
    }
}
