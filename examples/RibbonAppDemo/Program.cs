/*
 * Runs a main form under RibbonApp behind a splash screen it draws itself, with a recent-documents
 * list kept in an XML file beside the program. The form's constructor runs while the splash is up:
 * it sends status text to the splash, loads the list or seeds it with three sample entries, and
 * closes the splash once the window is shown. Each click on a recent item puts that path back into
 * the list and saves the file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ELBETO.RibbonApp;

namespace RibbonAppDemo
{
    /// <summary>The main window: the recent-documents list, kept in RecentDocuments.xml beside the program.</summary>
    class DemoForm : BaseRibbonForm
    {
        private OpenRecentControl m_recent = new OpenRecentControl();
        private Label m_clicked = new Label();
        private string m_listPath = Path.Combine(Application.StartupPath, "RecentDocuments.xml");

        public DemoForm(object[] args)
        {
            Text = "RibbonApp demo";
            SplashForm.UpdateStatusText("Loading the recent documents...");

            // When Load returns false, the three sample paths are added instead; nothing is
            // written to the file until an item is clicked.
            if (!m_recent.Load(m_listPath))
            {
                foreach (string name in new string[] { "Badge.card", "Visitor.card", "Staff.card" })
                    m_recent.AddRecentItem(new RecentDocument(Path.Combine(Application.StartupPath, name)));
            }
            // A real program loads its documents here; the demo keeps the splash up for a while.
            System.Threading.Thread.Sleep(1500);
            SplashForm.UpdateStatusText("Starting...");
            System.Threading.Thread.Sleep(500);

            m_recent.RecentItemClicked += delegate(object sender, RecentItemClickedEventArgs e)
            {
                m_clicked.Text = "Opened " + e.RecentDocPath;
                // Adding the clicked path again and saving right away keeps the file in step with
                // what the list shows.
                m_recent.AddRecentItem(new RecentDocument(e.RecentDocPath));
                m_recent.Save(m_listPath);
            };

            m_recent.Dock = DockStyle.Left;
            m_clicked.Dock = DockStyle.Fill;
            m_clicked.TextAlign = ContentAlignment.MiddleCenter;
            // The Fill label is added before the Left list so that the list, added last, is docked
            // first and takes the left edge, and the label fills what remains.
            clientPanel.Controls.Add(m_clicked);
            clientPanel.Controls.Add(m_recent);

            // The splash stays up until the main window is visible.
            Shown += delegate { SplashForm.CloseSplashScreen(); };
        }
    }

    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // A splash picture drawn here: the magenta corners are cut away by the transparency key.
            Bitmap splash = new Bitmap(380, 170);
            using (Graphics g = Graphics.FromImage(splash))
            {
                // The first rectangle covers x 10 to 370 at full height and the second covers y 10
                // to 160 at full width, so only the four 10 by 10 corners stay magenta.
                g.Clear(Color.Magenta);
                g.FillRectangle(Brushes.SteelBlue, 10, 0, 360, 170);
                g.FillRectangle(Brushes.SteelBlue, 0, 10, 380, 150);
                g.DrawString("RibbonApp demo", new Font(FontFamily.GenericSansSerif, 20), Brushes.White, 20, 40);
            }

            // The status text is placed at (20, 130), under the title drawn at y 40, and is drawn
            // in white on the blue face.
            RibbonApp.Run(typeof(DemoForm), args,
                new MultipleInstanceOptions(MultipleInstanceAction.DisplayError),
                new SplashScreenOptions(new SplashScreenBackground(splash, 750, Color.Magenta),
                    new SplashScreenStatusTextOptions(new Point(20, 130), Color.White, new Font(FontFamily.GenericSansSerif, 9))));
        }
    }
}
