/*
 * Splits a scan into segments at values equal to 1.0. Each segment gets its mean and its
 * population standard deviation as a percentage of that mean, stored in Variance.
 */
namespace BraviRen.Extenders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class ScanFunctionsExtender
    {
        public static List<ChartAverages> ScanAverages(this float[] value)
        {
            var chartAverages = new List<ChartAverages>();
            var valList = new List<float>();
            foreach (var val in value)
            {
                // float.Epsilon is far below the float spacing near 1.0, so only an exact 1.0
                // separates segments.
                if (Math.Abs(val - 1.0) >= float.Epsilon)
                {
                    valList.Add(val);
                    continue;
                }

                // Values 2, 4 before a separator give mean 3, deviation 1 and Variance 33.33; an
                // empty segment adds zeros.
                chartAverages.Add(valList.Any()
                    ? new ChartAverages
                    {
                        Average = valList.Average(),
                        Variance = (float)Math.Sqrt(valList.Select(val2 => (val2 - valList.Average()) * (val2 - valList.Average())).Sum() / valList.Count) / valList.Average() * 100
                    }
                    : new ChartAverages());
                valList = new List<float>();
            }

            // An empty trailing segment adds nothing, so empty input yields an empty list.
            if (!valList.Any())
            {
                return chartAverages;
            }

            chartAverages.Add(new ChartAverages
            {
                Average = valList.Average(),
                Variance = (float)Math.Sqrt(valList.Select(val => (val - valList.Average()) * (val - valList.Average())).Sum() / valList.Count) / valList.Average() * 100
            });
            return chartAverages;
        }

        public class ChartAverages
        {
            public float Average { get; set; }

            public float Variance { get; set; }
        }
    }
}
