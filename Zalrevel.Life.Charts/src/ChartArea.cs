using Zalrevel.Life.Charts.Abstractions.Chart;
using Zalrevel.Life.Charts.Helpers;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// A time span on the chart; Min and Max start open-ended, so the area covers the whole
    /// height unless they are set.
    /// </summary>
    public class ChartArea : BindableObject, IChartArea
    {
        public ChartArea(System.DateTime from, System.DateTime to)
        {
            From = from;
            To = to;
        }

        public static readonly BindableProperty FromProperty = BindableProperty.Create(
            nameof(From), typeof(System.DateTime), typeof(ChartArea));

        public System.DateTime From
        {
            get => this.GetValue<System.DateTime>(FromProperty);
            set => SetValue(FromProperty, value);
        }

        public static readonly BindableProperty ToProperty = BindableProperty.Create(
            nameof(To), typeof(System.DateTime), typeof(ChartArea));

        public System.DateTime To
        {
            get => this.GetValue<System.DateTime>(ToProperty);
            set => SetValue(ToProperty, value);
        }

        public static readonly BindableProperty MinProperty = BindableProperty.Create(
            nameof(Min), typeof(double), typeof(ChartArea), double.MinValue);

        public double Min
        {
            get => this.GetValue<double>(MinProperty);
            set => SetValue(MinProperty, value);
        }

        public static readonly BindableProperty MaxProperty = BindableProperty.Create(
            nameof(Max), typeof(double), typeof(ChartArea), double.MaxValue);

        public double Max
        {
            get => this.GetValue<double>(MaxProperty);
            set => SetValue(MaxProperty, value);
        }
    }
}
