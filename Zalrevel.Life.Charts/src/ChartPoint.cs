using Zalrevel.Life.Charts.Abstractions.Chart;
using Zalrevel.Life.Charts.Helpers;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// A value at a moment, bindable so both can follow bound data.
    /// </summary>
    public class ChartPoint : BindableObject, IChartPoint
    {
        public ChartPoint(System.DateTime position, double value)
        {
            Position = position;
            Value = value;
        }

        public static readonly BindableProperty PositionProperty = BindableProperty.Create(
            nameof(Position), typeof(System.DateTime), typeof(ChartPoint));

        public System.DateTime Position
        {
            get => this.GetValue<System.DateTime>(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value), typeof(double), typeof(ChartPoint));

        public double Value
        {
            get => this.GetValue<double>(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
    }
}
