/*
 * Main joins any command-line arguments into Program.cmdArg, then starts WinForms with visual
 * styles and runs WorkbenchRibbonForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace Garderio.Workbench
{
   static class Program
   {
      public static string cmdArg;

      /// <summary>
      /// The main entry point for the application.
      /// </summary>
      [STAThread]
      static void Main(string[] args)
      {
         // Each argument is appended with a trailing space, so args { "a", "b" } give "a b " and
         // no arguments leave the empty string.
         cmdArg = string.Empty;
         if (args.Length > 0)
         {
            foreach (string arg in args)
            {
               cmdArg = cmdArg + arg + " ";
            }
         }


         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault(false);
         Application.Run(new WorkbenchRibbonForm());
      }

      /// <summary>
      /// Reports whether a new TextBox's graphics surface has a horizontal DPI of exactly 96; any
      /// other value, such as 120, returns false.
      /// </summary>
      private static bool CheckDPI()
      {
         bool retVal = true;
         TextBox testBox = new TextBox();
         System.Drawing.Graphics g;
         g = testBox.CreateGraphics();
         if (g.DpiX != 96)
         {
            retVal = false;
         }
         return retVal;
      }
   }
}
