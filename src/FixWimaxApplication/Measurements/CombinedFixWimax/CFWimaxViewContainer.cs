/*
 * Builds a view that fills itself with one centered label showing the measurement's name above its
 * MacName.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
    /// <summary>
    /// The view of the CFWimax measurement.
    /// </summary>
    public class CFWimaxViewContainer : UserControl
    {
        public CFWimaxViewContainer(IMeasurement meas)
        {
            Label title = new Label();
            title.Dock = DockStyle.Fill;
            title.TextAlign = ContentAlignment.MiddleCenter;
            // The cast throws if meas is another measurement type, and an unset MacName
            // concatenates as empty.
            title.Text = meas.Name + "\n" + ((CombinedFixWimaxMeasurement)meas).MacName;
            this.Controls.Add(title);
            this.Name = "CFWimaxViewContainer";
        }
    }
}
