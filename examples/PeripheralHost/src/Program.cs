using System;
using System.Windows.Forms;
using WeltaZo.Workstation;

namespace PeripheralHost
{
    /// <summary>
    /// Hosts 011's PeripheralUserControl in a form, as a browser page would, and calls its device
    /// methods once: PeripheralHost SCALEPORT DIMENSIONERPORT PRINTER [LABELDATAURL].
    /// Each answer ("code/value") is printed; then the form closes.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            PeripheralUserControl control = new PeripheralUserControl { Dock = DockStyle.Fill };
            Form form = new Form { Text = "PeripheralUserControl" };
            form.Controls.Add(control);
            form.Shown += (sender, e) =>
            {
                Console.WriteLine("ReadScale: " + control.ReadScale(args[0], "Mettler Toledo SICS", 9600, 8, "None", 1));
                Console.WriteLine("ReadSerialScale: " + control.ReadSerialScale(args[0], "Mettler Toledo PS60 Serial Scale", 9600, 8, "None", "1", "", "", "", ""));
                Console.WriteLine("GetDimensions: " + control.GetDimensions(args[1], 9600, 8, "None", 1));
                Console.WriteLine("GetDimensionsByNamedDevice: " + control.GetDimensionsByNamedDevice("ExpressCube", args[1], 9600, 8, "None", 1));
                Console.WriteLine("ReadUSBScale: " + control.ReadUSBScale("", "", ""));
                if (args.Length > 3)
                {
                    control.PrintLabel(args[3], "WS1", args[2], "Zebra", "REPORT_LABEL", "", "", "1", "", "", "1");
                    Console.WriteLine("PrintLabel: sent to " + args[2]);
                }
                form.Close();
            };
            Application.Run(form);
        }
    }
}
