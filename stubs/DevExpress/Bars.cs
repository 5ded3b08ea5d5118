// Stand-in (see README): DevExpress.XtraBars items, links and containers on plain WinForms (not the vendor's library).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars
{
    /// <summary>A command (button, static text) that links show in a ribbon, status bar or menu.</summary>
    public abstract class BarItem : Component
    {
        private string caption = string.Empty;
        private Image glyph, largeGlyph;

        /// <summary>Raised when anything shown of the item changes, so the places showing it redraw.</summary>
        internal event EventHandler Changed;
        public event ItemClickEventHandler ItemClick;

        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
        public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; OnChanged(); } }
        public Image LargeGlyphDisabled { get; set; }

        /// <summary>The manager of the ribbon whose Items hold this item.</summary>
        internal BarManager Manager { get; set; }

        protected void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>Runs the item's command as a click on it would.</summary>
        internal void PerformClick()
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs());
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
    }

    public class BarStaticItem : BarItem
    {
        private StringAlignment textAlignment;
        public StringAlignment TextAlignment { get { return textAlignment; } set { textAlignment = value; OnChanged(); } }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Carries nothing in this stub, unlike DevExpress, whose ItemClickEventArgs gives the clicked
    /// Item and its Link.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs() { }
    }

    /// <summary>One place where an item is shown.</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        public BarManager Manager { get { return Item.Manager; } }
    }

    /// <summary>Links of a ribbon page header, status bar or menu; any change redraws the owner.</summary>
    public class BarItemLinkCollection : IEnumerable
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        internal event EventHandler Changed;

        public int Count { get { return links.Count; } }
        public BarItemLink this[int index] { get { return links[index]; } }

        public BarItemLink Add(BarItem item) { return Insert(links.Count, item); }

        internal BarItemLink Insert(int index, BarItem item)
        {
            BarItemLink link = new BarItemLink(item);
            links.Insert(index, link);
            item.Changed += OnItemChanged;
            OnChanged();
            return link;
        }

        public void RemoveAt(int index)
        {
            links[index].Item.Changed -= OnItemChanged;
            links.RemoveAt(index);
            OnChanged();
        }

        internal int IndexOf(BarItemLink link) { return links.IndexOf(link); }
        public IEnumerator GetEnumerator() { return links.ToArray().GetEnumerator(); }

        private void OnItemChanged(object sender, EventArgs e) { OnChanged(); }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>The manager of one ribbon's items: it closes the ribbon's open menus.</summary>
    public class BarManager : Component
    {
        internal event EventHandler CloseMenusRequested;
        public void CloseMenus()
        {
            if (CloseMenusRequested != null)
                CloseMenusRequested(this, EventArgs.Empty);
        }
    }

    /// <summary>A panel shown inside a popup (e.g. the bottom pane of an application menu).</summary>
    public class PopupControlContainer : PanelControl
    {
        public PopupControlContainer() { }
        public PopupControlContainer(IContainer container) : this() { if (container != null) container.Add(this); }
    }

    public class BarAndDockingControllerPropertiesBar
    {
        public bool AllowLinkLighting { get; set; }
    }

    /// <summary>Shared look settings of bars and dock panels (kept).</summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        private readonly BarAndDockingControllerPropertiesBar propertiesBar = new BarAndDockingControllerPropertiesBar();
        public BarAndDockingController(IContainer container) { if (container != null) container.Add(this); }
        public BarAndDockingControllerPropertiesBar PropertiesBar { get { return propertiesBar; } }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.ViewInfo
{
    internal static class NamespaceAnchor { }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Left }

    public class DockingOptions
    {
        public bool FloatOnDblClick { get; set; }
        public bool HideImmediatelyOnAutoHide { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowMaximizeButton { get; set; }
    }

    /// <summary>Keeps the dock panels of a form (they dock as plain WinForms controls).</summary>
    public class DockManager : Component, ISupportInitialize
    {
        /// <summary>
        /// The docking options, the Controller and the TopZIndexControls list are only stored in
        /// this stub and nothing reads them, whereas DevExpress applies them to its panels.
        /// </summary>
        private readonly DockingOptions dockingOptions = new DockingOptions();
        private readonly List<DockPanel> rootPanels = new List<DockPanel>();
        private readonly List<string> topZIndexControls = new List<string>();

        public DockManager(IContainer container) { if (container != null) container.Add(this); }

        public BarAndDockingController Controller { get; set; }
        public DockingOptions DockingOptions { get { return dockingOptions; } }
        public ContainerControl Form { get; set; }
        public List<DockPanel> RootPanels { get { return rootPanels; } }
        public List<string> TopZIndexControls { get { return topZIndexControls; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DockPanelOptions
    {
        public bool AllowDockBottom { get; set; }
        public bool AllowDockFill { get; set; }
        public bool AllowDockRight { get; set; }
        public bool AllowDockTop { get; set; }
        public bool AllowFloating { get; set; }
        public bool FloatOnDblClick { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowMaximizeButton { get; set; }
    }

    /// <summary>A docked panel with its caption (Text) drawn in a header bar.</summary>
    public class DockPanel : Panel
    {
        private const int HeaderHeight = 22;
        private readonly DockPanelOptions options = new DockPanelOptions();
        private DockingStyle dock = DockingStyle.Float;

        public DockPanel()
        {
            Padding = new Padding(0, HeaderHeight, 0, 0);
            Width = 200;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += delegate { Invalidate(); };
        }

        public DockPanelOptions Options { get { return options; } }
        public Guid ID { get; set; }

        /// <summary>
        /// Only Left docks the panel; Float, like any other style, leaves it undocked where it is
        /// (DockStyle.None), while DevExpress moves a Float panel into a floating window of its
        /// own.
        /// </summary>
        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                switch (value)
                {
                    case DockingStyle.Left: base.Dock = DockStyle.Left; break;
                    default: base.Dock = DockStyle.None; break;
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Draws only the caption on the skin colour; no close, maximize or other header buttons
        /// are drawn, whatever the Options say, unlike the DevExpress panel header.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle header = new Rectangle(0, 0, Width, HeaderHeight);
            DevExpress.LookAndFeel.UserLookAndFeel laf = DevExpress.LookAndFeel.UserLookAndFeel.Default;
            using (Brush b = new SolidBrush(laf.SkinColor))
                e.Graphics.FillRectangle(b, header);
            using (Font f = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, Text, f, new Rectangle(6, 0, Width - 6, HeaderHeight), laf.SkinTextColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>The client area of a dock panel.</summary>
    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
    }
}

namespace DevExpress.XtraBars
{
    /// <summary>A context menu of bar items.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        /// <summary>
        /// This stub holds no item links and has no ShowPopup, unlike the DevExpress PopupMenu, so
        /// it cannot show a menu.
        /// </summary>
        public PopupMenu(IContainer container) { if (container != null) container.Add(this); }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
