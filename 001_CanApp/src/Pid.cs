/*
 * Holds a Pid's display label, its minimum and maximum values, and whether it may be plotted. The
 * constructor only stores them.
 */
namespace CanApp
{
    public class Pid
    {
        public string label;
        public double minValue;
        public double maxValue;
        public bool canPlot;

        public Pid(string label, double minValue, double maxValue, bool canPlot)
        {
            this.label = label;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.canPlot = canPlot;
        }
    }
}
