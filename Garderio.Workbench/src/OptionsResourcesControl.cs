/*
 * Builds a read-only options page that lists each applet passed to the constructor, with its
 * version. The list is filled once, at construction, so later changes to the list are not shown.
 * As an IOptionsDialogControl it gives the dialog its page name and itself as the page. It does
 * nothing on the selection and closing notifications because it holds nothing to save.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;

namespace Garderio.Workbench
{
   /// <summary>
   /// The "Resources" options page: a read-only list of the loaded applets with their versions.
   /// </summary>
   public class OptionsResourcesControl : XtraUserControl, IOptionsDialogControl
   {
      private GroupControl groupControl1;
      private ListView appletList;

      public OptionsResourcesControl(List<IRibbonApplet> applets)
      {
         groupControl1 = new GroupControl();
         groupControl1.Text = Properties.Resources.OptionsNameResources;
         groupControl1.Dock = DockStyle.Fill;
         appletList = new ListView();
         appletList.View = View.Details;
         appletList.FullRowSelect = true;
         appletList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
         appletList.Dock = DockStyle.Fill;
         appletList.Columns.Add(Properties.Resources.Applet, 220);
         appletList.Columns.Add(Properties.Resources.Version, 120);
         foreach (IRibbonApplet applet in applets)
         {
            // A null AppletVersion gives an empty Version cell instead of a failing ToString call.
            appletList.Items.Add(new ListViewItem(new string[] { applet.AppletName, applet.AppletVersion == null ? string.Empty : applet.AppletVersion.ToString() }));
         }
         groupControl1.Controls.Add(appletList);
         Controls.Add(groupControl1);
         Size = new System.Drawing.Size(380, 300);
      }

      public string OptionName
      {
         // This is the same resource string as the group caption, so the page's name in the dialog
         // matches its heading.
         get { return Properties.Resources.OptionsNameResources; }
      }

      public Control OptionControl
      {
         get { return this; }
      }

      public void OnOptionControlSelected(bool selected)
      {
      }

      public void OnOptionsDialogClosing(DialogResult dialogResult)
      {
      }
   }
}
