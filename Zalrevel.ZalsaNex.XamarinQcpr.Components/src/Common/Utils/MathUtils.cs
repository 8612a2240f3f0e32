/*
 * Fits a least-squares straight line through two points and returns it as an (intercept, slope)
 * tuple.
 */
using System;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Utils
{
    public static class MathUtils
    {
        public static Tuple<double, double> CalculateTrendCurve(double x0,double x1, double y0, double y1)
        {
            double[] xVal = new double[]{x0,x1};
            double[] yVal = new double[]{y0,y1};
            
            if (xVal.Length != yVal.Length)
            {
                throw new ArgumentException(string.Format(
                    "All sample vectors must have the same length. However, vectors with disagreeing length {0} and {1} have been provided. A sample with index i is given by the value at index i of each provided vector.",
                    xVal.Length, yVal.Length));
            }

            if (xVal.Length <= 1)
            {
                throw new ArgumentException(string.Format(
                    "A regression of the requested order requires at least {0} samples. Only {1} samples have been provided.",
                    1 + 1, xVal.Length));
            }
            

            double totalX = 0.0D;
            double totalY = 0.0D;

            for (int i = 0; i < xVal.Length; i++)
            {
                totalX += xVal[i];
                totalY += yVal[i];
            }

            totalX /= xVal.Length;
            totalY /= yVal.Length;

            double num = 0.0D;
            double squareTotal = 0.0D;

            for (int i = 0; i < xVal.Length; i++)
            {
                double temp = xVal[i] - totalX;
                num += temp * (yVal[i] - totalY);
                squareTotal += temp * temp;
            }

            // With two points this is the slope through them. E.g. (0,1) and (2,5) give means 1
            // and 3, num 4, squareTotal 2, slope 2 and intercept 1. Equal x values make both num
            // and squareTotal zero, so the slope is NaN and no exception is thrown.
            double coefficientOne = num / squareTotal;
            double constant = totalY - coefficientOne * totalX;

            // Item1 is the intercept and Item2 the slope, so y = Item1 + Item2 * x.
            return new Tuple<double, double>(constant, coefficientOne);
        }
    }
}
