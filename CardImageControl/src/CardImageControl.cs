/*
 * A Windows Forms editor surface for a card layout that keeps a list of shapes (rectangles, text,
 * pictures and secure-ID fields) plus an optional background picture, paints them and lets the
 * user draw, select, drag, rotate, edit and delete them with the mouse, keys and context menus.
 * Mouse-down either creates a new shape from the pending DrawObject choice or hit-tests existing
 * shapes, and hands the chosen one to a Tracker that mouse-move drives until mouse-up clears it.
 * The list's order is both paint order and the index space that SelectedItem, the menus and the
 * inline text box share. Layouts are saved to and loaded from SOAP files, with the background
 * stored as the first entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Soap;
using Garderio.Workbench.Properties;

namespace Garderio.Workbench
{
    /// <summary>
    /// Summary description for CardImageControl.
    /// </summary>
    public class CardImageControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Kind of shape the next edit-mode mouse-down creates; OnMouseDown and On_Leave reset it
        /// to none after one use, so each choice yields a single shape.
        /// </summary>
        private DrawObject m_drawObject;
        private System.ComponentModel.Container components;

        [XmlArrayItem("DrawRect", typeof(DrawRect))]
        [XmlArrayItem("DrawObject", typeof(DrawObj))]
        [XmlArrayItem("DrawPicture", typeof(DrawPicture))]

        private ArrayList m_objList;
        /// <summary>
        /// Active drag for one shape. Mouse-down sets it, mouse-up clears it, and while it is set
        /// mouse-move forwards to it and mouse-down hit-testing starts no second drag.
        /// </summary>
        private Tracker m_track;
        private System.Windows.Forms.ContextMenu m_contextMenuText;
        private System.Windows.Forms.ContextMenu m_contextMenuLogo;
        private System.Windows.Forms.ContextMenu m_contextMenuSecureId;
        private System.Windows.Forms.ContextMenu m_contextMenuRect;
        private System.Windows.Forms.MenuItem m_menuRectDelete;
        private System.Windows.Forms.MenuItem m_menuTextFont;
        private System.Windows.Forms.MenuItem m_menuTextDelete;
        private System.Windows.Forms.MenuItem m_menuTextSeparator1;
        private System.Windows.Forms.MenuItem m_menuTextSeparator3;
        private System.Windows.Forms.MenuItem m_menuTextEdit;
        private System.Windows.Forms.MenuItem m_menuTextRotate90;
        private System.Windows.Forms.MenuItem m_menuTextRotate270;
        private System.Windows.Forms.MenuItem m_menuLogoSelectLogo;
        private System.Windows.Forms.MenuItem m_menuFitToFrame;
        private System.Windows.Forms.MenuItem m_menuLogoDelete;
        private System.Windows.Forms.MenuItem m_menuLogoSeparator1;
        private System.Windows.Forms.MenuItem m_menuLogoSeparator3;
        private System.Windows.Forms.MenuItem m_menuLogoRotate90;
        private System.Windows.Forms.MenuItem m_menuLogoRotate270;
        private System.Windows.Forms.MenuItem m_menuSecureIdFont;
        private System.Windows.Forms.MenuItem m_menuSecureIdFpanel;
        private System.Windows.Forms.MenuItem m_menuSecureIdKpanel;
        private System.Windows.Forms.MenuItem m_menuSecureIdDelete;
        private System.Windows.Forms.MenuItem m_menuSecureIdSeparator1;
        private System.Windows.Forms.MenuItem m_menuSecureIdSeparator3;
        private System.Windows.Forms.MenuItem m_menuSecureIdRotate90;
        private System.Windows.Forms.MenuItem m_menuSecureIdRotate270;
        /// <summary>
        /// True while txtEditBox is open over a text shape; the next mouse-down commits the typed
        /// text before doing anything else.
        /// </summary>
        private bool m_bTextEdit;
        private System.Windows.Forms.TextBox txtEditBox;
        private System.Windows.Forms.MenuItem menuItem2;
        /// <summary>
        /// Drawn beneath every shape but kept out of m_objList, so selection, deletion and
        /// hit-testing never reach it; it is saved as entry 0 of the file.
        /// </summary>
        private DrawObj m_background;
        private System.Resources.ResourceManager rm;

		public CardImageControl()
		{
			// This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            m_objList =  new ArrayList();
            m_drawObject = DrawObject.none;
            components = null;

            m_track = null;
            m_background = null;
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make all painting happen
            // in OnPaint into an off-screen buffer, which keeps dragged shapes from flickering.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public bool Serialize(string strFile)
        {
            IFormatter formatter =  new SoapFormatter();
            Stream stream = new FileStream( strFile, FileMode.Create, FileAccess.Write, FileShare.None);
            // A copy: Secure Imaging saves on a worker thread while the control may paint the list.
            ArrayList list = new ArrayList(m_objList);
            // The background goes in at index 0 so Deserialize can take it back by position; three
            // shapes save as four entries. A null background is saved as a null first entry.
            list.Insert(0,m_background);
            formatter.Serialize(stream, list);
            stream.Close();
            // It returns true whenever it finishes; a file or formatter failure leaves as an
            // exception instead.
            return true;
        }

        public void Deserialize(string strFile)
        {

            // A missing file is only traced, and the current layout stays as it was.
            if( ! File.Exists(strFile))
            {
                Trace.WriteLine(String.Format("Input file not found: {0}\n", strFile));
                return;
            }

	            // Open the file containing the data that you want to deserialize.
            Stream stream = new FileStream( strFile, FileMode.Open, FileAccess.Read, FileShare.None);
            IFormatter formatter = new SoapFormatter();
            // The binder limits which types the file may create; a type outside its list throws
            // SerializationException, which the catch below turns into a trace message.
            formatter.Binder = new LayoutBinder();

            try
            {
                ArrayList list = formatter.Deserialize( stream )   as ArrayList;
                if( list == null )
                {
                    Trace.WriteLine( "Error The deserialized object graph is not a ArrayList." );
                }
                else
                {
                    // Entry 0 is the background written by Serialize and the rest become the shape
                    // list. An empty list makes list[0] throw ArgumentOutOfRangeException, a kind
                    // of ArgumentException, so it is caught below and the current layout is kept.
                    m_background= (DrawObj)(list[0]);
                    list.RemoveAt(0);
                    m_objList = list;
                }
            }
            catch(SerializationException)
            {
                Trace.WriteLine("Could not deserialize file.  Check that the input file is valid and the requested serialization format is correct.");
            }
            catch(ArgumentException)
            {
                Trace.WriteLine("Could not deserialize file.  Check that the input file is valid and the requested serialization format is correct.");
            }         

            
	        //Close the file.
	        stream.Close();

        }

        /// <summary>
        /// Lets a layout file create only the types a layout holds: the list, the shapes, their fonts,
        /// colours, positions and pictures. Any other type stops the load.
        /// </summary>
        private sealed class LayoutBinder : SerializationBinder
        {
            /// <summary>
            /// The types a layout file may name; each entry is matched by both full type name and
            /// simple assembly name.
            /// </summary>
            private static readonly Type[] s_layoutTypes = { typeof(ArrayList), typeof(DrawRect), typeof(DrawText), typeof(DrawPicture),
                typeof(DrawSecureId), typeof(CardFont), typeof(Bitmap), typeof(Color), typeof(Rectangle), typeof(Point),
                typeof(StringAlignment), typeof(FontStyle), typeof(GraphicsUnit) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the simple assembly name is compared, so the version, culture and public
                // key parts of the name in the file do not affect the match.
                string assembly = new System.Reflection.AssemblyName(assemblyName).Name;
                foreach (Type type in s_layoutTypes)
                {
                    if (type.FullName == typeName && type.Assembly.GetName().Name == assembly)
                        return type;
                }
                throw new SerializationException(String.Format("{0} is not part of a layout.", typeName));
            }
        }

        public DrawSecureId[] GetSecureID()
        {
            // Two passes over the list: one counts the secure-ID shapes to size the array, the
            // next fills it.
            int nCount = 0; 
            int nInx;
            for( nInx = m_objList.Count; nInx-- > 0; )
            {
                DrawObj obj = (DrawObj) m_objList[nInx];
                if( obj.Name == "SecureId" )
                    nCount++;
            }
            DrawSecureId [] idList = new DrawSecureId[nCount];
            nCount = 0;
            // Both passes walk from the end, so the array is in reverse list order: for [SecureId
            // A, Text, SecureId B] it holds [B, A].
            for( nInx = m_objList.Count; nInx-- > 0; )
            {
                DrawObj obj = (DrawObj) m_objList[nInx];
                if( obj.Name == "SecureId" )
                    idList[nCount++] =(DrawSecureId)obj; 
            }

            Invalidate();
            return(idList);
        }

        public void DrawPrintImage ( ref Graphics gr )
        {
            // Draws shapes in list order with no background and no selection handles, leaving out
            // every shape named "SecureId".
            for(int nInx = 0; nInx < m_objList.Count; nInx++)
			{
                DrawObj draw = (DrawObj)m_objList[nInx];
                if( draw.Name != "SecureId" )
                    draw.Draw(gr);
			}
        }


        protected DrawObj CreateDrawObject(Rectangle rect)
        {
            DrawObj draw = null;
            // With m_drawObject at none no case matches, so null is returned and nothing is added.
            switch (m_drawObject)
            {
                case DrawObject.Picture:
                    draw = new DrawPicture(rect);
                    break;

                case DrawObject.Text:
                    draw = new DrawText(rect);
                    DrawText obj = (DrawText)draw;
                    obj.Text = Resources.TextItem;

                    break;

                case DrawObject.Rectangle:
                    draw = new DrawRect(rect);
                    break;

                case DrawObject.SecureId:
                    draw = new DrawSecureId(rect);
                    break;
            }
            if (draw != null)
            {
                // Appending puts the new shape last, so it paints on top and is the shape
                // OnMouseUp checks for a size under 16 pixels.
                m_objList.Add(draw);
            }

            return draw;
        }

       
        public void SetBackground()
        {
            // The background is made on first use as a fit-to-frame picture covering the control's
            // client area as it is at that moment.
            if( m_background == null )
            {
                m_background = new DrawPicture(this.ClientRectangle);
                ((DrawPicture) m_background).FitToFrame = true;
            }

            PropGrid dlg = new PropGrid();
            dlg.ParentControl = this;
            dlg.SelectedObject =m_background;
            // The property dialog is modal and edits m_background in place, so the repaint after
            // it shows any changes.
            dlg.ShowDialog(this);
            this.Invalidate();




        }

        #region Exposed Properties


        /// <summary>
        /// When false, the mouse handlers neither create, select nor track shapes; OnMouseDown
        /// still commits an open text edit.
        /// </summary>
        [Category("Edit Mode"), Description("Set to false for display only true for editing")]
        public bool EditMode { get; set; }

        [Category("Draw Object"), Description("New object to create in edit mode ")]
        [XmlIgnore]
        public DrawObject DrawObject
        {
            get { return m_drawObject; }
            set { m_drawObject = value; }
        }


        protected bool MultipleItemsSelected
        {
            get
            {
                // Counting stops at the second selected shape, so the result is true for two or
                // more.
                int iSelected = 0;
                for (int i = 0; i < m_objList.Count; i++)
                {

                    if (((DrawObj)m_objList[i]).IsSelected)
                        if (++iSelected > 1)
                            return (true);
                }
                return (false);

            }
        }

        protected int SelectedItem
        {
            get
            {
                int iReturn = -1;

                // Scans from the end, so with several shapes selected it returns the highest
                // index, the topmost one; -1 means nothing is selected.
                for (int i = m_objList.Count; i-- > 0; )
                {
                    if (((DrawObj)m_objList[i]).IsSelected)
                    {
                        iReturn = i;
                        break;
                    }
                }
                return (iReturn);
            }
        }






        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardImageControl));
            this.m_contextMenuText = new System.Windows.Forms.ContextMenu();
            this.m_menuTextFont = new System.Windows.Forms.MenuItem();
            this.m_menuTextSeparator1 = new System.Windows.Forms.MenuItem();
            this.m_menuTextRotate90 = new System.Windows.Forms.MenuItem();
            this.m_menuTextRotate270 = new System.Windows.Forms.MenuItem();
            this.m_menuTextSeparator3 = new System.Windows.Forms.MenuItem();
            this.m_menuTextEdit = new System.Windows.Forms.MenuItem();
            this.m_menuTextDelete = new System.Windows.Forms.MenuItem();
            this.m_contextMenuLogo = new System.Windows.Forms.ContextMenu();
            this.m_menuLogoSelectLogo = new System.Windows.Forms.MenuItem();
            this.m_menuFitToFrame = new System.Windows.Forms.MenuItem();
            this.m_menuLogoSeparator1 = new System.Windows.Forms.MenuItem();
            this.m_menuLogoRotate90 = new System.Windows.Forms.MenuItem();
            this.m_menuLogoRotate270 = new System.Windows.Forms.MenuItem();
            this.m_menuLogoSeparator3 = new System.Windows.Forms.MenuItem();
            this.m_menuLogoDelete = new System.Windows.Forms.MenuItem();
            this.m_contextMenuSecureId = new System.Windows.Forms.ContextMenu();
            this.m_menuSecureIdFont = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.m_menuSecureIdFpanel = new System.Windows.Forms.MenuItem();
            this.m_menuSecureIdKpanel = new System.Windows.Forms.MenuItem();
            this.m_menuSecureIdSeparator1 = new System.Windows.Forms.MenuItem();
            this.m_menuSecureIdRotate90 = new System.Windows.Forms.MenuItem();
            this.m_menuSecureIdRotate270 = new System.Windows.Forms.MenuItem();
            this.m_menuSecureIdSeparator3 = new System.Windows.Forms.MenuItem();
            this.m_menuSecureIdDelete = new System.Windows.Forms.MenuItem();
            this.txtEditBox = new System.Windows.Forms.TextBox();
            this.m_contextMenuRect = new System.Windows.Forms.ContextMenu();
            this.m_menuRectDelete = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // m_contextMenuText
            // 
            this.m_contextMenuText.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuTextFont,
            this.m_menuTextSeparator1,
            this.m_menuTextRotate90,
            this.m_menuTextRotate270,
            this.m_menuTextSeparator3,
            this.m_menuTextEdit,
            this.m_menuTextDelete});
            // 
            // m_menuTextFont
            // 
            this.m_menuTextFont.Index = 0;
            resources.ApplyResources(this.m_menuTextFont, "m_menuTextFont");
            this.m_menuTextFont.Click += new System.EventHandler(this.m_menuTextFont_Click);
            // 
            // m_menuTextSeparator1
            // 
            this.m_menuTextSeparator1.Index = 1;
            resources.ApplyResources(this.m_menuTextSeparator1, "m_menuTextSeparator1");
            // 
            // m_menuTextRotate90
            // 
            this.m_menuTextRotate90.Index = 2;
            resources.ApplyResources(this.m_menuTextRotate90, "m_menuTextRotate90");
            this.m_menuTextRotate90.Click += new System.EventHandler(this.m_menuTextRotate90_Click);
            // 
            // m_menuTextRotate270
            // 
            this.m_menuTextRotate270.Index = 3;
            resources.ApplyResources(this.m_menuTextRotate270, "m_menuTextRotate270");
            this.m_menuTextRotate270.Click += new System.EventHandler(this.m_menuTextRotate270_Click);
            // 
            // m_menuTextSeparator3
            // 
            this.m_menuTextSeparator3.Index = 4;
            resources.ApplyResources(this.m_menuTextSeparator3, "m_menuTextSeparator3");
            // 
            // m_menuTextEdit
            // 
            this.m_menuTextEdit.Index = 5;
            resources.ApplyResources(this.m_menuTextEdit, "m_menuTextEdit");
            this.m_menuTextEdit.Click += new System.EventHandler(this.m_menuEdit_Click);
            // 
            // m_menuTextDelete
            // 
            this.m_menuTextDelete.Index = 6;
            resources.ApplyResources(this.m_menuTextDelete, "m_menuTextDelete");
            this.m_menuTextDelete.Click += new System.EventHandler(this.m_menuDelete_Click);
            // 
            // m_contextMenuLogo
            // 
            this.m_contextMenuLogo.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuLogoSelectLogo,
            this.m_menuFitToFrame,
            this.m_menuLogoSeparator1,
            this.m_menuLogoRotate90,
            this.m_menuLogoRotate270,
            this.m_menuLogoSeparator3,
            this.m_menuLogoDelete});
            // 
            // m_menuLogoSelectLogo
            // 
            this.m_menuLogoSelectLogo.Index = 0;
            resources.ApplyResources(this.m_menuLogoSelectLogo, "m_menuLogoSelectLogo");
            this.m_menuLogoSelectLogo.Click += new System.EventHandler(this.m_menuSelectLogo_Click);
            // 
            // m_menuFitToFrame
            // 
            this.m_menuFitToFrame.Index = 1;
            resources.ApplyResources(this.m_menuFitToFrame, "m_menuFitToFrame");
            this.m_menuFitToFrame.Click += new System.EventHandler(this.m_menuFitToFrame_Click);
            // 
            // m_menuLogoSeparator1
            // 
            this.m_menuLogoSeparator1.Index = 2;
            resources.ApplyResources(this.m_menuLogoSeparator1, "m_menuLogoSeparator1");
            // 
            // m_menuLogoRotate90
            // 
            this.m_menuLogoRotate90.Index = 3;
            resources.ApplyResources(this.m_menuLogoRotate90, "m_menuLogoRotate90");
            this.m_menuLogoRotate90.Click += new System.EventHandler(this.m_menuLogoRotate90_Click);
            // 
            // m_menuLogoRotate270
            // 
            this.m_menuLogoRotate270.Index = 4;
            resources.ApplyResources(this.m_menuLogoRotate270, "m_menuLogoRotate270");
            this.m_menuLogoRotate270.Click += new System.EventHandler(this.m_menuLogoRotate270_Click);
            // 
            // m_menuLogoSeparator3
            // 
            this.m_menuLogoSeparator3.Index = 5;
            resources.ApplyResources(this.m_menuLogoSeparator3, "m_menuLogoSeparator3");
            // 
            // m_menuLogoDelete
            // 
            this.m_menuLogoDelete.Index = 6;
            resources.ApplyResources(this.m_menuLogoDelete, "m_menuLogoDelete");
            this.m_menuLogoDelete.Click += new System.EventHandler(this.m_menuDelete_Click);
            // 
            // m_contextMenuSecureId
            // 
            this.m_contextMenuSecureId.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuSecureIdFont,
            this.menuItem2,
            this.m_menuSecureIdFpanel,
            this.m_menuSecureIdKpanel,
            this.m_menuSecureIdSeparator1,
            this.m_menuSecureIdRotate90,
            this.m_menuSecureIdRotate270,
            this.m_menuSecureIdSeparator3,
            this.m_menuSecureIdDelete});
            // 
            // m_menuSecureIdFont
            // 
            this.m_menuSecureIdFont.Index = 0;
            resources.ApplyResources(this.m_menuSecureIdFont, "m_menuSecureIdFont");
            this.m_menuSecureIdFont.Click += new System.EventHandler(this.m_menuTextFont_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // m_menuSecureIdFpanel
            // 
            this.m_menuSecureIdFpanel.Index = 2;
            resources.ApplyResources(this.m_menuSecureIdFpanel, "m_menuSecureIdFpanel");
            this.m_menuSecureIdFpanel.Click += new System.EventHandler(this.m_menuSecureIdFpanel_Click);
            // 
            // m_menuSecureIdKpanel
            // 
            this.m_menuSecureIdKpanel.Index = 3;
            resources.ApplyResources(this.m_menuSecureIdKpanel, "m_menuSecureIdKpanel");
            this.m_menuSecureIdKpanel.Click += new System.EventHandler(this.m_menuSecureIdKpanel_Click);
            // 
            // m_menuSecureIdSeparator1
            // 
            this.m_menuSecureIdSeparator1.Index = 4;
            resources.ApplyResources(this.m_menuSecureIdSeparator1, "m_menuSecureIdSeparator1");
            // 
            // m_menuSecureIdRotate90
            // 
            this.m_menuSecureIdRotate90.Index = 5;
            resources.ApplyResources(this.m_menuSecureIdRotate90, "m_menuSecureIdRotate90");
            this.m_menuSecureIdRotate90.Click += new System.EventHandler(this.m_menuSecureIdRotate90_Click);
            // 
            // m_menuSecureIdRotate270
            // 
            this.m_menuSecureIdRotate270.Index = 6;
            resources.ApplyResources(this.m_menuSecureIdRotate270, "m_menuSecureIdRotate270");
            this.m_menuSecureIdRotate270.Click += new System.EventHandler(this.m_menuSecureIdRotate270_Click);
            // 
            // m_menuSecureIdSeparator3
            // 
            this.m_menuSecureIdSeparator3.Index = 7;
            resources.ApplyResources(this.m_menuSecureIdSeparator3, "m_menuSecureIdSeparator3");
            // 
            // m_menuSecureIdDelete
            // 
            this.m_menuSecureIdDelete.Index = 8;
            resources.ApplyResources(this.m_menuSecureIdDelete, "m_menuSecureIdDelete");
            this.m_menuSecureIdDelete.Click += new System.EventHandler(this.m_menuDelete_Click);
            // 
            // txtEditBox
            // 
            resources.ApplyResources(this.txtEditBox, "txtEditBox");
            this.txtEditBox.Name = "txtEditBox";
            this.txtEditBox.TabStop = false;
            this.txtEditBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEditBox_KeyPress);
            // 
            // m_contextMenuRect
            // 
            this.m_contextMenuRect.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuRectDelete});
            // 
            // m_menuRectDelete
            // 
            this.m_menuRectDelete.Index = 0;
            resources.ApplyResources(this.m_menuRectDelete, "m_menuRectDelete");
            this.m_menuRectDelete.Click += new System.EventHandler(this.m_menuDelete_Click);
            // 
            // CardImageControl
            // 
            this.Controls.Add(this.txtEditBox);
            this.Name = "CardImageControl";
            resources.ApplyResources(this, "$this");
            this.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.Leave += new System.EventHandler(this.On_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CardImageControl_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Paint Routines
		/// <summary>
		/// Draw all rectangle objects
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
		    // draw each object based on type
            if (m_background != null)
                m_background.Draw(e.Graphics);
            // The background paints first and shapes follow in list order, so later shapes cover
            // earlier ones. Handles are drawn right after their shape, so a later shape can cover
            // them.
            for (int i = 0; i < m_objList.Count; i++)
			{
                DrawObj draw = (DrawObj)m_objList[i];
                draw.Draw(e.Graphics);
                
                // draw the handles (if selected)
                if (draw.IsSelected)
				{
                    draw.DrawHandles(e.Graphics);
				}
			}
		}

        private void OnDoubleClick(object sender, System.EventArgs e)
        {
            if (SelectedItem > -1)
            {
                DrawObj draw = (DrawObj)m_objList[SelectedItem];
                // A double-click opens the inline editor only when the topmost selected shape is
                // text.
                if (draw.Name == "Text")
                {
                    m_menuEdit_Click(sender, e);
                }
            }
		}

        #endregion

        private void OnMouseUp(object sender, MouseEventArgs e)
		{
            if (EditMode)
            {
                m_track = null;
                // The last entry is where CreateDrawObject puts a newly drawn shape; if either
                // side's magnitude is under 16 pixels it is removed, so a click that leaves the
                // 6x6 starting shape undragged adds nothing.
                int inx = m_objList.Count - 1;

                if (inx >= 0)
                {
  
                    // nuke it if less then some point
                    DrawObj obj = (DrawObj)m_objList[inx];
                    Rectangle rect = obj.DrawRect;
                    if (Math.Abs(rect.Width) < 16 || Math.Abs(obj.DrawRect.Height) < 16)
                    {
                        m_objList.RemoveAt(inx);

                    }

                }
                // The context menu appears only when exactly one shape is selected, and the
                // shape's Name chooses which menu.
                if (e.Button == MouseButtons.Right)
                {
                    // Popup in edit for the objects
                    if (SelectedItem > -1 && !MultipleItemsSelected)
                    {
                        DrawObj obj = (DrawObj)m_objList[SelectedItem];
                        switch (obj.Name)
                        {


                            case "Text":
                                m_contextMenuText.Show(this, new Point(e.X, e.Y));
                                break;

                            case "Picture":
                                DrawPicture pic = (DrawPicture)obj;
                                // The Fit to frame check mark is set from the picture's current
                                // state each time the menu opens.
                                if (pic.FitToFrame)
                                    m_menuFitToFrame.Checked = true;

                                else
                                    m_menuFitToFrame.Checked = false;


                                m_contextMenuLogo.Show(this, new Point(e.X, e.Y));

                                break;
                            case "Rect":

                                m_contextMenuRect.Show(this, new Point(e.X, e.Y));

                                break;

                            case "SecureId":

                                m_contextMenuSecureId.Show(this, new Point(e.X, e.Y));

                                break;

                            default:
                                break;

                        }

                    }
                }
                this.Invalidate();
            }



		}

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (EditMode)
            {
                // nothing doing
                if (m_track != null)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        Point point = new Point(e.X, e.Y);
                        Rectangle rect = this.ClientRectangle;

                        // if the left mouse button is down, then process moves
                        if (point.X >= rect.Left && point.X < rect.Right &&
                            point.Y >= rect.Top && point.Y < rect.Bottom)
                        {
                            m_track.OnMouseMove(point, this);
                        }
                    }
                }
                else
                {
                    // if we are in draw mode draw cross (should be a pen tool)
                    if (m_drawObject != DrawObject.none)
                    {
                        Cursor = Cursors.Cross;
                    }
                    else
                    {
                        // hit test objects to see if we can change cursor
                        int inx1 = m_objList.Count;
                        Cursor = Cursors.Default;
                        // Only selected shapes are hit-tested, topmost first, and the first handle
                        // hit sets the cursor; otherwise it stays Default.
                        while (inx1-- > 0)
                        {
                            DrawObj draw = (DrawObj)m_objList[inx1];
                            if (draw.IsSelected)
                            {
                                int inx = draw.HitTest(new Point(e.X, e.Y));
                                if (inx > -1)
                                {
                                    Cursor = draw.GetHandleCursor(inx);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
            // The open text edit is committed on any mouse-down, even outside edit mode, and a
            // text emptied by the user removes its shape.
            if (m_bTextEdit)
            {
                txtEditBox.Visible = false;
                int index = (int)txtEditBox.Tag;
                DrawText dt = (DrawText)m_objList[index];
                dt.Text = txtEditBox.Text;
                if (dt.Text == "")
                    m_objList.RemoveAt(index);
                m_bTextEdit = false;


            }

            if (EditMode)
            {
                if (m_drawObject != DrawObject.none)
                {
                    int i = m_objList.Count;

                    // someone is going to edit, so we should not have any items selected
                    for (; i-- > 0; )
                    {
                        ((DrawObj)m_objList[i]).IsSelected = false;
                    }

                    // The new shape starts as a 6x6 square at the click point and is tracked
                    // through handle 1, so dragging sizes it from there.
                    DrawObj draw = CreateDrawObject(new Rectangle(e.X, e.Y, 6, 6));

                    if (draw != null)
                    {
                        m_track = new Tracker(draw, 1);
                        Cursor = Cursors.Cross;
                    }
                    m_drawObject = DrawObject.none;
                    return;
                }

                    // check to see if the point is on the handle
                else
                {
                    int inx1 = m_objList.Count;
                    // Topmost first: the first shape hit while no drag is active gets selected and
                    // tracked, and every other shape, including ones below it that were also hit,
                    // is deselected.
                    while (inx1-- > 0)
                    {
                        DrawObj draw = (DrawObj)m_objList[inx1];
                        int inx = draw.HitTest(new Point(e.X, e.Y));
                        if (inx > -1 && m_track == null)
                        {
                            draw.IsSelected = true;
                            m_track = new Tracker(draw, inx);
                            Cursor = Cursors.Cross;
                        }

                        else
                            draw.IsSelected = false;
                    }
                }

                Invalidate();
            }
	    }

        void CardImageControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {

                // remove the selected items
                case Keys.Delete:
                    {
                        int inx = m_objList.Count;
                        while (inx-- > 0)
                        {
                            if (((DrawObj)m_objList[inx]).IsSelected)
                            {
                                m_objList.RemoveAt(inx);
                                // After each removal the scan restarts from the new end of the
                                // list, so every selected shape goes in one key press.
                                inx = m_objList.Count; ;
                                Invalidate();
                            }
                        }
                    }
                    break;

                // The arrow keys are accepted but change nothing.
                case Keys.Left:
                    break;

                case Keys.Up:
                    break;

                case Keys.Right:
                    break;

                case Keys.Down:
                    break;
            }
        }

        private void m_menuSecureIdFpanel_Click(object sender, System.EventArgs e)
        {
            // F and K panel are set as opposites, and the text colour follows the choice: blue for
            // F, black for K.
            DrawSecureId id = (DrawSecureId)m_objList[SelectedItem];
            id.TextColor = Color.Blue;
            id.FPanel = true;
            id.KPanel = false;
        }

        private void m_menuSecureIdKpanel_Click(object sender, System.EventArgs e)
        {
            DrawSecureId id = (DrawSecureId)m_objList[SelectedItem];
            id.TextColor = Color.Black;
            id.KPanel = true;
            id.FPanel = false;
        }

        private void m_menuSecureIdRotate90_Click(object sender, System.EventArgs e)
        {
            DrawObj obj = (DrawObj)m_objList[SelectedItem];
            if(obj != null)
            {
                // Each click adds 90 degrees to the current angle and the remainder is taken only
                // above 360: 270 becomes 360, and 360 becomes 450 % 360 = 90.
                int val = obj.RotateAngle;

                val += 90;
                if(val > 360)
                    val%= 360;
                obj.Rotate(val);
                this.Invalidate();
            }

        }

        private void m_menuSecureIdRotate270_Click(object sender, System.EventArgs e)
        {
            DrawObj obj = (DrawObj)m_objList[SelectedItem];
            if (obj != null)
            {
                int val = obj.RotateAngle;

                // Adds 270 degrees, a quarter turn the other way: 90 becomes 360, and 180 becomes
                // 450 % 360 = 90.
                val += 270;
                if (val > 360)
                    val %= 360;
                obj.Rotate(val);
                this.Invalidate();
            }

        }

        private void m_menuTextFont_Click(object sender, System.EventArgs e)
        {
            DrawText txt = (DrawText)m_objList[SelectedItem];
            // The dialog starts from the shape's current font with colour choice hidden, and only
            // OK applies the new font.
            FontDialog dlg = new FontDialog();
            dlg.Font = txt.Font;
            dlg.ShowColor = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txt.Font = dlg.Font;

                this.Invalidate();

            }
        }




        private void m_menuSelectLogo_Click(object sender, System.EventArgs e)
        {
            DrawObj obj = (DrawObj)m_objList[SelectedItem];
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();

                string strFilter = string.Format("{0}(*.BMP;*.JPG;*.GIF;*.ICO;*.PNG;*.TIF)|*.BMP;*.JPG;*.GIF;*.ICO;*.PNG;*.TIF|{1} (*.*)|*.*",
                                                    Resources.ImageFiles,
                                                    Resources.AllFiles);
                dlg.Filter = strFilter;
                // Without a saved image folder the dialog opens in the Sample Images folder under
                // the installation path.
                string strPath = Settings.GetSetting(Settings.DefaultImagePathSetting);
                if (strPath == null)
                {
                    strPath = Settings.GetSetting(Settings.InstallationPathSetting);
                    strPath += "\\Sample Images";
                }
                dlg.InitialDirectory = strPath;

                if (dlg.ShowDialog() == DialogResult.OK)
                {

                    // The new picture takes over the old shape's rectangle, so the chosen image
                    // lands in the same frame.
                    DrawPicture pNew = new DrawPicture(obj.DrawRect);


                    pNew.Image = new Bitmap(dlg.FileName);
                    strPath = dlg.FileName;
                    int iLst = strPath.LastIndexOf(Path.DirectorySeparatorChar);
                    strPath = strPath.Remove(iLst, strPath.Length - iLst);

                    MemoryStream memStream = new MemoryStream();
                    // The file is re-encoded as JPEG in memory and reloaded from that stream, and
                    // the bitmap opened from the file is disposed. Image.FromStream needs its
                    // stream kept open for as long as the image lives, so memStream must not be
                    // closed here.
                    pNew.Image.Save(memStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    pNew.Image.Dispose();
                    pNew.Image = (Bitmap)Image.FromStream(memStream);

                    Graphics gr = Graphics.FromImage(pNew.Image);
                    gr.DrawImage(pNew.Image, obj.DrawRect, 0, 0, obj.DrawRect.Width, obj.DrawRect.Height, GraphicsUnit.Pixel);
                    // Removed only now: a file that is no picture leaves the old object in place.
                    m_objList.RemoveAt(SelectedItem);
                    obj = pNew;
                    obj.Name = pNew.Name     ;

                    // The replacement is appended, so it moves to the top of the paint order
                    // instead of keeping the old index.
                    m_objList.Add(obj);
                    this.Invalidate();
                }
            }

            catch (Exception)
            {
                // Any failure in the steps above, including a file that is not an image, ends here
                // with an error box.
                MessageBox.Show(Resources.UnsupportedImageError, Resources.InvalidImage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }



        }

        private void m_menuFitToFrame_Click(object sender, System.EventArgs e)
        {
            DrawPicture pic = (DrawPicture)m_objList[SelectedItem];
            // Toggles the picture between fitting its frame and not.
            if (pic.FitToFrame == false)
                pic.FitToFrame = true;

            else
                pic.FitToFrame = false;

        }

        private void m_menuTextRotate90_Click(object sender, System.EventArgs e)
        {
            // Text, logo and secure-ID shapes share one rotation routine, which acts on the
            // selected shape whatever its type.
            m_menuSecureIdRotate90_Click(sender, e);
        }

        private void m_menuTextRotate270_Click(object sender, System.EventArgs e)
        {
            m_menuSecureIdRotate270_Click(sender, e);
        }

        private void m_menuLogoRotate90_Click(object sender, System.EventArgs e)
        {
            m_menuSecureIdRotate90_Click(sender, e);
        }

        private void m_menuLogoRotate270_Click(object sender, System.EventArgs e)
        {
            m_menuSecureIdRotate270_Click(sender, e);
        }

        private void m_menuEdit_Click(object sender, System.EventArgs e)
        {
            int index = SelectedItem;
            DrawText dt = (DrawText)m_objList[index];
            // The text box is placed over the normalized rectangle, so it covers the shape even
            // when the shape was dragged to a negative width or height.
            txtEditBox.Location = dt.DrawRectNormalized.Location;
            txtEditBox.Width = dt.DrawRectNormalized.Width;
            txtEditBox.Height = dt.DrawRectNormalized.Height;
            txtEditBox.Size = dt.DrawRectNormalized.Size;
            txtEditBox.Font = dt.Font;
            txtEditBox.Text = dt.Text;                
            txtEditBox.SelectAll();
            txtEditBox.Visible = true;
            txtEditBox.Focus();
            // The shape's list index is kept in Tag so that mouse-down or Enter can find the shape
            // again when the edit is committed.
            txtEditBox.Tag = index;
            Invalidate();


            m_bTextEdit = true;
        }

        private void m_menuToFront_Click(object sender, System.EventArgs e)
        {
            int inx = SelectedItem;

            if (inx > -1)
            {
                // Moving the shape to the end paints it last, on top, and makes it the one
                // SelectedItem returns first.
                object obj = m_objList[inx];

                // delete and reinsert
                m_objList.RemoveAt(inx);
                m_objList.Add(obj);
                Invalidate();
            }

        }

        private void m_menuToBack_Click(object sender, System.EventArgs e)
        {
            int inx = SelectedItem;
            if (inx > -1)
            {
                object obj = m_objList[inx];

                // delete and reinsert
                m_objList.RemoveAt(inx);
                // Inserting at index 0 paints the shape first, beneath all others.
                m_objList.Insert(0, obj);
                Invalidate();
            }
        }

        private void m_menuDelete_Click(object sender, System.EventArgs e)
        {
            // Only the topmost selected shape is removed; the Delete key removes all selected
            // shapes.
            int inx = SelectedItem;
            if (inx > -1)
            {
                m_objList.RemoveAt(inx);
                Invalidate();
            }
        }

        private void On_Leave(object sender, EventArgs e)
        {
            // When focus leaves with a shape kind pending, a 1x1 shape is created at (1,1) and
            // tracked, and the pending kind is cleared.
            if (m_drawObject != DrawObject.none)
            {
                // deselect everything
                int inx = m_objList.Count;
                while (inx-- > 0)
                    ((DrawObj)m_objList[inx]).IsSelected = false;

                DrawObj draw = CreateDrawObject(new Rectangle(1, 1, 1, 1));

                if (draw != null)
                {
                    m_track = new Tracker(draw, 1);
                    Cursor = Cursors.Cross;
                }
                m_drawObject = DrawObject.none;
                return;
            }

                // check to see if the point is on the handle
            else
            {
                int inx1 = m_objList.Count;
                while (inx1-- > 0)
                {
                    DrawObj draw = (DrawObj)m_objList[inx1];
                    // Without a pending shape, selection is redone as for a click at point (1,1):
                    // the topmost shape hit there is selected and tracked and all others are
                    // deselected.
                    int inx = draw.HitTest(new Point(1, 1));
                    if (inx > -1 && m_track == null)
                    {
                        draw.IsSelected = true;
                        m_track = new Tracker(draw, inx);
                        Cursor = Cursors.Cross;
                    }

                    else
                        draw.IsSelected = false;
                }
            }

            Invalidate();


        }

        private void txtEditBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 0x0D is the carriage return sent by Enter; it hides the box and stores the text.
            // Unlike the mouse-down commit, it keeps a shape whose text was emptied.
            if (e.KeyChar == 0x0D)
            {
                txtEditBox.Visible = false;
                int index = (int)txtEditBox.Tag;
                DrawText dt = (DrawText)m_objList[index];
                dt.Text = txtEditBox.Text;
                m_bTextEdit = false;
            }
        }
	}
}
