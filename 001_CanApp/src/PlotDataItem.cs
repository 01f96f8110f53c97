/*
 * Holds what one plot needs: a height limited to 60–800 pixels, a title, a PID number, colored
 * labeled values and optional zone bounds. Everything except the value fields is set once in a
 * constructor and is read-only after that.
 */
using System;
using System.Drawing;

namespace CanApp
{
    /// <summary>
    /// Class to contain data for plotting.
    /// </summary>
    public class PlotDataItem
    {
        /// <summary>
        /// Height of the item in pixels
        /// </summary>
        public UInt32 height { get; private set; }

        public String plotTitle { get; private set; }

        public int pid { get; private set; }

        /// <summary>
        /// PlotDataItemValue[] each one contains a color for the data point, and the value of the data point
        /// </summary>
        public PlotDataItemValue[] values { get; private set; }

        public PlotDataParameters parameters { get; private set; }

        public PlotDataItem(UInt32 height, String plotTitle, int pid, PlotDataItemValue[] values, PlotDataParameters parameters)
        {
            // Out-of-range heights are clamped rather than rejected: 20 becomes 60, 1000 becomes
            // 800, and 300 stays 300.
            if (height < 60)
            {
                height = 60;
            }
            else if (height > 800)
            {
                height = 800;
            }
            this.height = height;
            this.plotTitle = plotTitle;
            this.pid = pid;
            this.values = values;
            this.parameters = parameters;
        }

        /// <summary>
        /// Applies the same clamp but leaves parameters null, so readers must handle a plot with no
        /// zones.
        /// </summary>
        public PlotDataItem(UInt32 height, String plotTitle, int pid, PlotDataItemValue[] values)
        {
            if (height < 60)
            {
                height = 60;
            }
            else if (height > 800)
            {
                height = 800;
            }
            this.height = height;
            this.plotTitle = plotTitle;
            this.pid = pid;
            this.values = values;
            this.parameters = null;
        }

        /// <summary>
        /// One data point with its color and label. Unlike the outer class, its fields are public
        /// and can be changed.
        /// </summary>
        public class PlotDataItemValue
        {
            public Color color;
            public String label;
            public double value;

            public PlotDataItemValue(Color color, String label, double value)
            {
                this.color = color;
                this.label = label;
                this.value = value;
            }
        }

        /// <summary>
        /// Zone bounds come as a min/max pair per color, plus zeroaxis. They are stored as given,
        /// with no check that a min lies below its max.
        /// </summary>
        public class PlotDataParameters
        {
            public double zeroaxis { get; private set; }
            public double red_zone_min { get; private set; }
            public double red_zone_max { get; private set; }
            public double yellow_zone_min { get; private set; }
            public double yellow_zone_max { get; private set; }
            public double blue_zone_min { get; private set; }
            public double blue_zone_max { get; private set; }


            public PlotDataParameters(double zeroaxis, double red_zone_min, double red_zone_max, double yellow_zone_min, double yellow_zone_max, double blue_zone_min, double blue_zone_max)
            {
                this.zeroaxis = zeroaxis;
                this.red_zone_min = red_zone_min;
                this.red_zone_max = red_zone_max;
                this.yellow_zone_min = yellow_zone_min;
                this.yellow_zone_max = yellow_zone_max;
                this.blue_zone_min = blue_zone_min;
                this.blue_zone_max = blue_zone_max;
            }
        }
    }
}
