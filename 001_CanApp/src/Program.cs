/*
 * Starts the CanMain window. With a debugger attached, exceptions escaping Application.Run reach
 * the debugger. Otherwise they are caught and shown with their message and stack trace, and then
 * Main returns.
 */
using System;
using System.Windows.Forms;

namespace CanApp
{
  static class Program
  {
    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main()
    {
      CanMain cm;
      if (System.Diagnostics.Debugger.IsAttached)
      {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        cm = new CanMain();
        Application.Run(cm);
      }
      else
      {
        try
        {
          Application.EnableVisualStyles();
          Application.SetCompatibleTextRenderingDefault(false);
          cm = new CanMain();
          Application.Run(cm);
        }
        catch (Exception e)
        {
          MessageBox.Show("A problem was encountered:\r\n" + e.Message + "\r\n------------------------------\r\n" + e.StackTrace,
            "Oh Shit!");
        }
      }
    }
  }
}
