/*
 * A style whose three renderers are all null, so Axis skips every drawing step through its
 * null-conditional calls.
 */
using System;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;

namespace Zalrevel.Life.Charts
{
    public class EmptyAxisStyle : IAxisStyle
    {
        public Action<IAxisDrawingContext> AxisRenderer => null;
        public Action<IAxisDrawingContext, IAxisArea> AxisAreaRenderer => null;
        public Action<IAxisDrawingContext, IAxisPoint> AxisPointRenderer => null;
    }
}
