/*
 * Keeps a most-recent-first list of document paths, shows it in a list box inside a group box,
 * raises RecentItemClicked when an entry is selected, and saves or loads the list as XML. The add,
 * rename and remove methods change the backing list in place and then call ReloadRecentList, while
 * loading replaces the list through the RecentDocuments setter, which rebuilds the list box
 * itself. The path-based Load and Save open a file and delegate to the stream overloads, which run
 * XmlSerializer over List<RecentDocument>. Failures are shown in a message box and reported as
 * false. The group caption is re-read from resources whenever the application culture changes.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Event data passed to RecentItemClicked subscribers; RecentDocPath holds the value read from
    /// the list box selection.
    /// </summary>
    public class RecentItemClickedEventArgs : EventArgs
    {
        public string RecentDocPath;

        public RecentItemClickedEventArgs(string recentDocPath)
        {
            RecentDocPath = recentDocPath;
        }
    }

    public class OpenRecentControl : XtraUserControl
    {
        /// <summary>
        /// Index 0 is the newest entry, and entries are matched by Path with ordinal string.Equals,
        /// so paths that differ only in case count as different items.
        /// </summary>
        private List<RecentDocument> _recentDocuments = new List<RecentDocument>();

        public event EventHandler<RecentItemClickedEventArgs> RecentItemClicked;

        public OpenRecentControl()
        {
            InitializeComponent();

            this.groupControl1.Text = Properties.Resources.RecentTemplateGroupText;
        }

        /// <summary>
        /// The culture check compares references, and it runs on every invalidation, so a culture
        /// switch updates the caption at the next repaint request; setting Resources.Culture
        /// changes the culture for all lookups through that resource class.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            if (!System.Object.ReferenceEquals(Properties.Resources.Culture, System.Windows.Forms.Application.CurrentCulture))
            {
                Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
                this.groupControl1.Text = Properties.Resources.RecentTemplateGroupText;
            }
            base.OnInvalidated(e);
        }

        /// <summary>
        /// Assigning replaces the whole list and rebuilds the display, whereas in-place edits made
        /// through the getter must call ReloadRecentList themselves.
        /// </summary>
        private List<RecentDocument> RecentDocuments 
        {
            get { return this._recentDocuments; }
            set
            {
                this._recentDocuments = value;
                this.ReloadRecentList();
            }
        }

        /// <summary>
        /// The selection handler is detached while the items are cleared, refilled and deselected,
        /// so none of these changes reaches it; the list box shows only each entry's Path.
        /// </summary>
        private void ReloadRecentList()
        {
            this.recentItemsListBox.SelectedIndexChanged -= new EventHandler(recentItemsListBox_SelectedIndexChanged);

            this.recentItemsListBox.Items.Clear();
            foreach (RecentDocument recentItem in this._recentDocuments)
            {
                this.recentItemsListBox.Items.Add(recentItem.Path);
            }
            this.recentItemsListBox.SelectedIndex = -1;

            this.recentItemsListBox.SelectedIndexChanged += new EventHandler(recentItemsListBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Works as move-to-front without duplicates: with [a, b, c], adding b gives [b, a, c]. No
        /// limit on the list length is applied.
        /// </summary>
        public void AddRecentItem(RecentDocument recentItem)
        {
            RemoveRecentItemInternal(recentItem);

            this.RecentDocuments.Insert(0, recentItem);            
            ReloadRecentList();
        }

        /// <summary>
        /// The new entry keeps the old entry's position, so renaming b to d in [a, b, c] gives [a,
        /// d, c]; if the old path is absent, nothing changes but the list is still redrawn.
        /// </summary>
        public void RenameRecentItem(RecentDocument oldDocument, RecentDocument newDocument)
        {
            // replace the old item
            int index = RecentDocuments.FindIndex(delegate(RecentDocument doc) { return doc.Path.Equals(oldDocument.Path); });
            if (index >= 0)
            {
                RecentDocuments[index] = newDocument;
            }

            ReloadRecentList();
        }

        public void RemoveRecentItem(RecentDocument recentItem)
        {
            RemoveRecentItemInternal(recentItem);

            this.ReloadRecentList();
            
        }

        /// <summary>
        /// Find returns only the first match, so if a loaded file holds the same path twice, one
        /// copy remains after removal.
        /// </summary>
        private void RemoveRecentItemInternal(RecentDocument recentItem)
        {
            // remove the item if it already exists
            RecentDocument matchItem = RecentDocuments.Find(delegate(RecentDocument doc) { return doc.Path.Equals(recentItem.Path); } );
            if (matchItem != null)
            {
                RecentDocuments.Remove(matchItem);
            }
        }

        #region Persistence Methods

        public bool Load(string path)
        {
            return Load(path, null);
        }

        /// <summary>
        /// A missing file is not an error: the method returns false with no message and the list
        /// stays as it was, while exceptions raised when opening the file produce a message box.
        /// </summary>
        public bool Load(string path, List<string> templateNameList)
        {
            bool successfulLoad = false;
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        successfulLoad = Load(stream, templateNameList);
                        stream.Close();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Error: unable to open \"{0}\" for reading.\n{1}", path, e.Message));
            }
            return successfulLoad;
        }

        /// <summary>
        /// Saves this control to a file. If a directory in the path is not found, the directory will be created.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool Save(string path)
        {
            bool successfulSave = false;
            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // handles out while the XML is written.
                using (FileStream stream = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    successfulSave = Save(stream);
                    stream.Close();
                }
            }
            catch (DirectoryNotFoundException) // directory doesn't exist
            {
                // After the parent directory is created, Save runs again and handles its own
                // errors. An exception from CreateDirectory is not shown in a message box but
                // propagates to the caller.
                try
                {
                    Directory.CreateDirectory(new FileInfo(path).DirectoryName);
                    successfulSave = this.Save(path);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Error: unable to open \"{0}\" for writing.\n{1}", path, e.Message));
            }
            return successfulSave;
        }

        public bool Load(Stream stream)
        {
            return Load(stream, null);
        }

        /// <summary>
        /// With a name list, only entries whose Path is exactly in that list are kept, in file
        /// order: a file with [a, b, c] and names [c, a] gives [a, c]. A null list keeps all
        /// entries. Both cases rebuild the display, and on a deserialization error the current list
        /// is left untouched.
        /// </summary>
        public bool Load(Stream stream, List<string> templateNameList)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<RecentDocument>));

            try
            {
                // deserializer the file and assign it to this object
                List<RecentDocument> fullRecentDocList = (List<RecentDocument>)serializer.Deserialize(stream);
                if (templateNameList != null)
                {
                    List<RecentDocument> recentDocList = new List<RecentDocument>(fullRecentDocList.Count);
                    foreach (RecentDocument recentDoc in fullRecentDocList)
                    {
                        if (templateNameList.Contains(recentDoc.Path))
                        {
                            recentDocList.Add(recentDoc);
                        }
                    }
                    this.RecentDocuments = recentDocList;
                }
                else
                {
                    this.RecentDocuments = fullRecentDocList;
                }
                return true;
            }
            catch(Exception e)
            {
                MessageBox.Show("Error: unable to deserialize \"Open Recent\" items.\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the current list, newest first, and leaves the stream open for its owner to
        /// close.
        /// </summary>
        public bool Save(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<RecentDocument>));

            try
            {
                // serialize this recent doc object
                serializer.Serialize(stream, this.RecentDocuments);
                return true;
            }
            catch (Exception e)
            {

                MessageBox.Show("Error: unable to serialize \"Open Recent\" items.\n" + e.Message);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Setting SelectedIndex to -1 can call this handler again, but SelectedItem is then null,
        /// so it returns without raising the event. The reset lets the same entry be clicked again.
        /// </summary>
        private void recentItemsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RecentItemClicked != null && this.recentItemsListBox.SelectedItem != null)
            {
                RecentItemClicked(this, new RecentItemClickedEventArgs(this.recentItemsListBox.SelectedValue as string));

                // reset the list box selection so a user can select a previously selected item
                this.recentItemsListBox.SelectedIndex = -1;
            }
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.ImageListBoxControl recentItemsListBox;
        private DevExpress.XtraEditors.GroupControl groupControl1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.recentItemsListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.recentItemsListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // recentItemsListBox
            // 
            this.recentItemsListBox.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.recentItemsListBox.Appearance.Options.UseBackColor = true;
            this.recentItemsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recentItemsListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            this.recentItemsListBox.HotTrackItems = true;
            this.recentItemsListBox.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnlyWhenHovered;
            this.recentItemsListBox.Location = new System.Drawing.Point(2, 20);
            this.recentItemsListBox.Name = "recentItemsListBox";
            this.recentItemsListBox.Size = new System.Drawing.Size(249, 259);
            this.recentItemsListBox.TabIndex = 0;
            this.recentItemsListBox.SelectedIndexChanged += new System.EventHandler(this.recentItemsListBox_SelectedIndexChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.recentItemsListBox);
            this.groupControl1.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::ELBETO.RibbonApp.Properties.Settings.Default, "RecentTemplateGroupText", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(253, 281);
            this.groupControl1.TabIndex = 1;
            this.groupControl1.Text = "Recent Templates";
            // 
            // OpenRecentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "OpenRecentControl";
            this.Size = new System.Drawing.Size(253, 281);
            ((System.ComponentModel.ISupportInitialize)(this.recentItemsListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion



        #endregion
    }

    /// <summary>
    /// Item type stored by the XML persistence, which fills it through the public parameterless
    /// constructor and the public Path property.
    /// </summary>
    [Serializable]
    public class RecentDocument
    {
        /// <summary>
        /// Defaults to empty so that an item built with the parameterless constructor has a
        /// non-null Path before any value is assigned.
        /// </summary>
        private string _path = "";

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public RecentDocument() { }

        public RecentDocument(string path)
        {
            this.Path = path;
        }

    }
}
