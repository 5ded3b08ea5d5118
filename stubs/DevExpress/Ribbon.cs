// Stand-in (see README): DevExpress.XtraBars.Ribbon (ribbon, status bar, application menu) drawn with GDI+ on plain WinForms (not the vendor's library).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Only Always is defined here, while DevExpress also offers Default, OnlyWhenMaximized and
    /// Never. MdiMergeStyle has no effect in this code, because merging happens only through
    /// explicit MergeRibbon calls.
    /// </summary>
    public enum RibbonMdiMergeStyle { Always }

    /// <summary>A form with a ribbon and a status bar.</summary>
    public class RibbonForm : XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
    }

    public class RibbonPage : Component
    {
        private string text;
        private bool visible = true;
        internal event EventHandler Changed;

        public RibbonPage(string text) { this.text = text; }

        /// <summary>
        /// Text is internal and read-only here, set only through the constructor, whereas the
        /// DevExpress RibbonPage has a public settable Text. The page also holds no groups, so
        /// nothing is drawn per page.
        /// </summary>
        internal string Text { get { return text; } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class RibbonPageCollection : CollectionBase
    {
        internal event EventHandler Changed;
        public RibbonPage this[int index] { get { return (RibbonPage)List[index]; } }
        public RibbonPage Add(RibbonPage page) { List.Add(page); return page; }
        internal bool Contains(RibbonPage page) { return List.Contains(page); }
        protected override void OnInsertComplete(int index, object value) { ((RibbonPage)value).Changed += OnPageChanged; OnPageChanged(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { ((RibbonPage)value).Changed -= OnPageChanged; OnPageChanged(this, EventArgs.Empty); }
        protected override void OnClearComplete() { OnPageChanged(this, EventArgs.Empty); }
        private void OnPageChanged(object sender, EventArgs e) { if (Changed != null) Changed(this, e); }
    }

    /// <summary>All items of a ribbon; adding one gives it the ribbon's manager.</summary>
    public class RibbonBarItems
    {
        private readonly RibbonControl ribbon;
        private readonly List<BarItem> items = new List<BarItem>();
        internal RibbonBarItems(RibbonControl ribbon) { this.ribbon = ribbon; }

        internal void Add(BarItem item)
        {
            items.Add(item);
            item.Manager = ribbon.Manager;
            item.Changed += ribbon.OnContentChanged;
            ribbon.OnContentChanged(this, EventArgs.Empty);
        }

        public void AddRange(BarItem[] newItems) { foreach (BarItem i in newItems) Add(i); }
        internal BarItem[] ToArray() { return items.ToArray(); }
    }

    public class RibbonQuickAccessToolbar
    {
        /// <summary>
        /// The value is only stored, because no quick access toolbar is drawn. ShowCustomizeItem,
        /// and ShowToolbarCustomizeItem on the ribbon, change nothing on screen here, unlike
        /// DevExpress, which shows the customize item on that toolbar.
        /// </summary>
        public bool ShowCustomizeItem { get; set; }
    }

    public delegate void RibbonMergeEventHandler(object sender, RibbonMergeEventArgs e);

    public class RibbonMergeEventArgs : EventArgs
    {
        internal RibbonMergeEventArgs(RibbonControl mergedChild) { MergedChild = mergedChild; }
        public RibbonControl MergedChild { get; private set; }
    }

    /// <summary>
    /// The ribbon: a top row with the application button, the page tabs and the page-header links, and below it the
    /// buttons of the ribbon's items (caption and glyph), in one group for the ribbon's own items and one for the items
    /// of a merged child ribbon. MergeRibbon/UnMergeRibbon show and remove a child's pages and items.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private const int TopRowHeight = 28, AppButtonWidth = 56, GroupCaptionHeight = 16;

        private readonly BarManager manager = new BarManager();
        private readonly RibbonBarItems items;
        private readonly RibbonPageCollection pages = new RibbonPageCollection();
        private readonly BarItemLinkCollection pageHeaderItemLinks = new BarItemLinkCollection();
        private readonly RibbonQuickAccessToolbar toolbar = new RibbonQuickAccessToolbar();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<HitArea> areas = new List<HitArea>();
        private RibbonControl mergedChild;
        private RibbonPage selectedPage;
        private HitArea hot;
        private bool pressedAppButton;

        private sealed class HitArea
        {
            public Rectangle Bounds;
            public BarItem Item;
            public RibbonPage Page;
            public bool AppButton;
            public bool Large;
        }

        internal event EventHandler Changed;

        public event RibbonMergeEventHandler Merge;
        public event RibbonMergeEventHandler UnMerge;
        public event EventHandler ApplicationButtonClick;

        public RibbonControl()
        {
            items = new RibbonBarItems(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Dock = DockStyle.Top;
            Height = 118;
            pages.Changed += OnContentChanged;
            pageHeaderItemLinks.Changed += OnContentChanged;
            manager.CloseMenusRequested += delegate
            {
                ApplicationMenu menu = ApplicationButtonDropDownControl as ApplicationMenu;
                if (menu != null)
                    menu.HidePopup();
            };
            UserLookAndFeel.Default.StyleChanged += OnContentChanged;
        }

        public BarManager Manager { get { return manager; } }
        public RibbonBarItems Items { get { return items; } }
        public RibbonPageCollection Pages { get { return pages; } }
        public BarItemLinkCollection PageHeaderItemLinks { get { return pageHeaderItemLinks; } }
        public RibbonQuickAccessToolbar Toolbar { get { return toolbar; } }
        /// <summary>
        /// ApplicationButtonKeyTip, ApplicationButtonAnimationLength, Controller and MaxItemId are
        /// only stored and nothing in the ribbon reads them. DevExpress uses them for key tips, the
        /// button animation, appearance and item ids.
        /// </summary>
        public string ApplicationButtonKeyTip { get; set; }
        public int ApplicationButtonAnimationLength { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        public BarAndDockingController Controller { get; set; }
        public int MaxItemId { get; set; }
        public RibbonMdiMergeStyle MdiMergeStyle { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonStatusBar StatusBar { get; set; }

        private Bitmap applicationIcon;
        public Bitmap ApplicationIcon { get { return applicationIcon; } set { applicationIcon = value; Invalidate(); } }

        public RibbonPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                if (selectedPage == value)
                    return;
                selectedPage = value;
                Invalidate();
            }
        }

        /// <summary>Shows the child ribbon's pages and items in this one and raises Merge.</summary>
        public void MergeRibbon(RibbonControl child)
        {
            if (child == null || child == this)
                return;
            if (mergedChild != null)
                UnMergeRibbon();
            mergedChild = child;
            child.Changed += OnContentChanged;
            OnContentChanged(this, EventArgs.Empty);
            if (Merge != null)
                Merge(this, new RibbonMergeEventArgs(child));
        }

        /// <summary>Removes the merged child's pages and items and raises UnMerge.</summary>
        public void UnMergeRibbon()
        {
            RibbonControl child = mergedChild;
            if (child == null)
                return;
            child.Changed -= OnContentChanged;
            mergedChild = null;
            if (selectedPage != null && !pages.Contains(selectedPage))
                SelectedPage = null;
            OnContentChanged(this, EventArgs.Empty);
            if (UnMerge != null)
                UnMerge(this, new RibbonMergeEventArgs(child));
        }

        internal void OnContentChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new EventHandler(OnContentChanged), sender, e);
                return;
            }
            Invalidate();
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }

        private List<RibbonPage> VisiblePages()
        {
            if (selectedPage == null && pages.Count > 0)
                selectedPage = pages[0];
            List<RibbonPage> list = new List<RibbonPage>();
            foreach (RibbonPage p in pages)
                if (p.Visible) list.Add(p);
            if (mergedChild != null)
                foreach (RibbonPage p in mergedChild.pages)
                    if (p.Visible) list.Add(p);
            return list;
        }

        /// <summary>The buttons shown in the page area: the ribbon's button items that are not page-header links.</summary>
        private List<BarItem> PageItems(RibbonControl r)
        {
            List<BarItem> list = new List<BarItem>();
            foreach (BarItem i in r.items.ToArray())
            {
                if (!(i is BarButtonItem))
                    continue;
                bool header = false;
                foreach (BarItemLink l in r.pageHeaderItemLinks)
                    header |= l.Item == i;
                if (!header)
                    list.Add(i);
            }
            return list;
        }

        /// <summary>
        /// DevExpress lays out the groups of item links of the selected page. Here the page area
        /// ignores which page is selected and shows every button item of this ribbon, and of a
        /// merged child, in one group per ribbon. Each group's caption comes from a page text, the
        /// form text or the control name.
        /// </summary>
        private void Layout(Graphics g, bool paint)
        {
            areas.Clear();
            UserLookAndFeel laf = UserLookAndFeel.Default;
            Color skin = laf.SkinColor;
            Rectangle top = new Rectangle(0, 0, Width, TopRowHeight);
            if (paint)
            {
                using (Brush b = new SolidBrush(ControlPaint.Light(skin)))
                    g.FillRectangle(b, top);
                using (Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, TopRowHeight - 1, Math.Max(1, Width), Math.Max(2, Height - TopRowHeight + 1)),
                    ControlPaint.LightLight(skin), skin, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                    g.FillRectangle(b, 0, TopRowHeight, Width, Height - TopRowHeight);
            }

            // application button
            HitArea app = new HitArea { Bounds = new Rectangle(2, 2, AppButtonWidth, TopRowHeight - 4), AppButton = true };
            areas.Add(app);
            if (paint)
            {
                using (Brush b = new SolidBrush(pressedAppButton || hot == app ? Color.FromArgb(255, 189, 105) : ControlPaint.Dark(skin, 0.05f)))
                    g.FillRectangle(b, app.Bounds);
                g.DrawRectangle(SystemPens.ControlDark, app.Bounds);
                int x = app.Bounds.X + 4;
                if (applicationIcon != null)
                {
                    g.DrawImage(applicationIcon, new Rectangle(x, app.Bounds.Y + 2, app.Bounds.Height - 4, app.Bounds.Height - 4));
                    x += app.Bounds.Height;
                }
                TextRenderer.DrawText(g, "\u25BC", Font, new Rectangle(x, app.Bounds.Y, app.Bounds.Right - x, app.Bounds.Height), laf.SkinTextColor, TextFormatFlags.VerticalCenter);
            }

            // page tabs
            int tx = AppButtonWidth + 10;
            foreach (RibbonPage p in VisiblePages())
            {
                Size s = TextRenderer.MeasureText(p.Text ?? string.Empty, Font);
                HitArea a = new HitArea { Bounds = new Rectangle(tx, 4, s.Width + 16, TopRowHeight - 4), Page = p };
                areas.Add(a);
                if (paint)
                {
                    if (p == selectedPage)
                    {
                        using (Brush b = new SolidBrush(ControlPaint.LightLight(skin)))
                            g.FillRectangle(b, a.Bounds);
                        g.DrawRectangle(SystemPens.ControlDark, a.Bounds.X, a.Bounds.Y, a.Bounds.Width, a.Bounds.Height + 1);
                    }
                    else if (hot == a)
                        g.DrawRectangle(SystemPens.ControlDark, a.Bounds);
                    TextRenderer.DrawText(g, p.Text, Font, a.Bounds, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                tx = a.Bounds.Right + 2;
            }

            // page-header links, right-aligned
            int hx = Width - 4;
            List<BarItemLink> headerLinks = new List<BarItemLink>();
            foreach (BarItemLink l in pageHeaderItemLinks) headerLinks.Add(l);
            if (mergedChild != null)
                foreach (BarItemLink l in mergedChild.pageHeaderItemLinks) headerLinks.Add(l);
            for (int i = headerLinks.Count - 1; i >= 0; i--)
            {
                BarItem item = headerLinks[i].Item;
                Image img = item.Glyph ?? item.LargeGlyph;
                int w = TextRenderer.MeasureText(item.Caption, Font).Width + 10 + (img != null ? 20 : 0);
                hx -= w;
                HitArea a = new HitArea { Bounds = new Rectangle(hx, 3, w, TopRowHeight - 6), Item = item };
                areas.Add(a);
                hx -= 2;
                if (paint)
                    DrawItem(g, a, false);
            }

            // page area: one group of buttons per ribbon (own, merged child)
            int gx = 4;
            RibbonControl[] sources = mergedChild != null ? new RibbonControl[] { this, mergedChild } : new RibbonControl[] { this };
            foreach (RibbonControl r in sources)
            {
                List<BarItem> list = PageItems(r);
                if (list.Count == 0)
                    continue;
                int startX = gx;
                string caption = r.selectedPage != null ? r.selectedPage.Text : (r.pages.Count > 0 ? r.pages[0].Text : null);
                if (r != this || caption == null)
                {
                    Form f = r.FindForm();
                    caption = f != null && !string.IsNullOrEmpty(f.Text) ? f.Text : (caption ?? r.Name);
                }
                int captionWidth = TextRenderer.MeasureText(caption ?? string.Empty, Font).Width + 8;
                foreach (BarItem item in list)
                {
                    int w = Math.Max(48, TextRenderer.MeasureText(item.Caption, Font).Width + 10);
                    HitArea a = new HitArea { Bounds = new Rectangle(gx, TopRowHeight + 4, w, Height - TopRowHeight - GroupCaptionHeight - 8), Item = item, Large = true };
                    areas.Add(a);
                    if (paint)
                        DrawItem(g, a, true);
                    gx += w + 2;
                }
                gx = Math.Max(gx, startX + captionWidth);
                if (paint)
                {
                    Rectangle cap = new Rectangle(startX, Height - GroupCaptionHeight - 3, gx - startX, GroupCaptionHeight);
                    TextRenderer.DrawText(g, caption, Font, cap, laf.SkinColor.GetBrightness() < 0.45f ? Color.Gainsboro : Color.DimGray, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
                    g.DrawLine(SystemPens.ControlDark, gx + 1, TopRowHeight + 4, gx + 1, Height - 4);
                }
                gx += 6;
            }
            if (paint)
                g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }

        private void DrawItem(Graphics g, HitArea a, bool large)
        {
            BarItem item = a.Item;
            if (hot == a)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(255, 231, 162)))
                    g.FillRectangle(b, a.Bounds);
                g.DrawRectangle(Pens.Goldenrod, a.Bounds.X, a.Bounds.Y, a.Bounds.Width - 1, a.Bounds.Height - 1);
            }
            Color text = Color.Black;
            Image img = large ? (item.LargeGlyph ?? item.Glyph) : (item.Glyph ?? item.LargeGlyph);
            if (large)
            {
                if (img != null)
                {
                    Rectangle ir = new Rectangle(a.Bounds.X + (a.Bounds.Width - 32) / 2, a.Bounds.Y + 4, 32, 32);
                    g.DrawImage(img, ir);
                }
                TextRenderer.DrawText(g, item.Caption, Font, new Rectangle(a.Bounds.X, a.Bounds.Y + 38, a.Bounds.Width, a.Bounds.Height - 38), text,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
            }
            else
            {
                // small: glyph, then caption
                Rectangle tr = a.Bounds;
                if (img != null)
                {
                    g.DrawImage(img, new Rectangle(a.Bounds.X + 3, a.Bounds.Y + (a.Bounds.Height - 16) / 2, 16, 16));
                    tr = new Rectangle(a.Bounds.X + 20, a.Bounds.Y, a.Bounds.Width - 20, a.Bounds.Height);
                }
                TextRenderer.DrawText(g, item.Caption, Font, tr, text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Layout(e.Graphics, true);
        }

        private HitArea HitTest(Point p)
        {
            foreach (HitArea a in areas)
                if (a.Bounds.Contains(p))
                    return a;
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitArea a = HitTest(e.Location);
            if (a == hot)
                return;
            hot = a;
            string tip = a != null && a.Item != null && !a.Large ? a.Item.Caption : null;
            toolTip.Hide(this);
            if (!string.IsNullOrEmpty(tip))
                toolTip.Show(tip, this, e.X + 12, e.Y + 20, 5000);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            toolTip.Hide(this);
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            HitArea a = HitTest(e.Location);
            if (a == null)
                return;
            if (a.AppButton)
                ShowApplicationMenu();
            else if (a.Page != null)
                SelectedPage = a.Page;
            else if (a.Item != null)
                a.Item.PerformClick();
        }

        /// <summary>Raises ApplicationButtonClick and opens the application menu under the application button.</summary>
        private void ShowApplicationMenu()
        {
            if (ApplicationButtonClick != null)
                ApplicationButtonClick(this, EventArgs.Empty);
            ApplicationMenu menu = ApplicationButtonDropDownControl as ApplicationMenu;
            if (menu == null)
                return;
            pressedAppButton = true;
            Invalidate();
            EventHandler closed = null;
            closed = delegate { pressedAppButton = false; Invalidate(); menu.CloseUp -= closed; };
            menu.CloseUp += closed;
            menu.ShowPopup(PointToScreen(new Point(2, TopRowHeight)));
        }
    }

    /// <summary>The status bar: shows its item links (static texts, buttons) and those of a merged child status bar.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        private RibbonStatusBar mergedChild;

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            SizingGrip = false;
            MinimumSize = new Size(0, 22);
            itemLinks.Changed += OnLinksChanged;
            UserLookAndFeel.Default.StyleChanged += delegate { ApplySkin(); };
            ApplySkin();
            Rebuild();
        }

        internal event EventHandler Changed;

        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }

        public void MergeStatusBar(RibbonStatusBar child)
        {
            if (child == null || child == this)
                return;
            if (mergedChild != null)
                UnMergeStatusBar();
            mergedChild = child;
            child.Changed += OnLinksChanged;
            Rebuild();
        }

        public void UnMergeStatusBar()
        {
            if (mergedChild == null)
                return;
            mergedChild.Changed -= OnLinksChanged;
            mergedChild = null;
            Rebuild();
        }

        private void ApplySkin() { BackColor = UserLookAndFeel.Default.SkinColor; ForeColor = UserLookAndFeel.Default.SkinTextColor; Invalidate(true); }

        private void OnLinksChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new EventHandler(OnLinksChanged), sender, e);
                return;
            }
            Rebuild();
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        private void Rebuild()
        {
            List<BarItemLink> near = new List<BarItemLink>(), far = new List<BarItemLink>();
            foreach (BarItemLinkCollection c in mergedChild != null ? new[] { itemLinks, mergedChild.itemLinks } : new[] { itemLinks })
                foreach (BarItemLink l in c)
                {
                    BarStaticItem s = l.Item as BarStaticItem;
                    (s != null && s.TextAlignment == StringAlignment.Far ? far : near).Add(l);
                }
            SuspendLayout();
            Items.Clear();
            foreach (BarItemLink l in near)
                Items.Add(CreateItem(l));
            ToolStripStatusLabel spring = new ToolStripStatusLabel();
            spring.Spring = true;
            Items.Add(spring);
            foreach (BarItemLink l in far)
                Items.Add(CreateItem(l));
            ResumeLayout();
        }

        private static ToolStripItem CreateItem(BarItemLink link)
        {
            BarItem item = link.Item;
            ToolStripItem ti;
            if (item is BarButtonItem)
            {
                ti = new ToolStripButton(item.Caption, item.Glyph);
                ti.Click += delegate { item.PerformClick(); };
            }
            else
                ti = new ToolStripStatusLabel(item.Caption, item.Glyph);
            return ti;
        }
    }

    /// <summary>The menu of the application button: its item links, then the bottom pane (and a right pane).</summary>
    public class ApplicationMenu : Component, ISupportInitialize
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        private Form dropDown;

        public ApplicationMenu(IContainer container) { if (container != null) container.Add(this); }

        public event EventHandler CloseUp;

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public PopupControlContainer BottomPaneControlContainer { get; set; }
        public PopupControlContainer RightPaneControlContainer { get; set; }
        public string Name { get; set; }
        public RibbonControl Ribbon { get; set; }
        public bool Visible { get { return dropDown != null && dropDown.Visible; } }

        public BarItemLink AddItem(BarItem item) { return itemLinks.Add(item); }

        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item)
        {
            int index = beforeLink == null ? -1 : itemLinks.IndexOf(beforeLink);
            return itemLinks.Insert(index < 0 ? itemLinks.Count : index, item);
        }

        /// <summary>
        /// ShowPopup is internal here and is reached only through the ribbon's application button,
        /// whereas in DevExpress ShowPopup(Point) is public on the menu.
        /// </summary>
        internal void ShowPopup(Point screenLocation)
        {
            HidePopup();
            Form popup = new Form();
            popup.FormBorderStyle = FormBorderStyle.None;
            popup.ShowInTaskbar = false;
            popup.StartPosition = FormStartPosition.Manual;
            popup.KeyPreview = true;
            popup.BackColor = ControlPaint.LightLight(UserLookAndFeel.Default.SkinColor);
            int width = 240, y = 2;
            foreach (PopupControlContainer pane in new[] { RightPaneControlContainer, BottomPaneControlContainer })
                if (pane != null)
                    width = Math.Max(width, pane.Width + 4);
            foreach (BarItemLink link in itemLinks)
            {
                BarItem item = link.Item;
                Button b = new Button();
                b.FlatStyle = FlatStyle.Flat;
                b.FlatAppearance.BorderSize = 0;
                b.Text = item.Caption;
                b.Image = item.LargeGlyph ?? item.Glyph;
                b.ImageAlign = ContentAlignment.MiddleLeft;
                b.TextAlign = ContentAlignment.MiddleLeft;
                b.TextImageRelation = TextImageRelation.ImageBeforeText;
                b.Bounds = new Rectangle(2, y, width - 4, 40);
                b.Click += delegate
                {
                    HidePopup();
                    item.PerformClick();
                };
                popup.Controls.Add(b);
                y += 42;
            }
            foreach (PopupControlContainer pane in new[] { RightPaneControlContainer, BottomPaneControlContainer })
            {
                if (pane == null)
                    continue;
                pane.Dock = DockStyle.None;
                pane.Location = new Point(width - pane.Width - 2, y + 2);
                pane.Visible = true;
                popup.Controls.Add(pane);
                y += pane.Height + 4;
            }
            Rectangle bounds = new Rectangle(screenLocation, new Size(width, y + 2));
            popup.MinimumSize = Size.Empty;
            popup.Bounds = bounds;
            popup.Paint += delegate(object sender, PaintEventArgs e) { e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, popup.Width - 1, popup.Height - 1); };
            popup.Deactivate += delegate { if (dropDown == popup) HidePopup(); };
            popup.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) HidePopup(); };
            dropDown = popup;
            Form owner = Ribbon != null ? Ribbon.FindForm() : null;
            if (owner != null)
                popup.Show(owner);
            else
                popup.Show();
            popup.Bounds = bounds;
            popup.Activate();
        }

        public void HidePopup()
        {
            Form popup = dropDown;
            if (popup == null)
                return;
            dropDown = null;
            // keep the panes: take them out before the popup is disposed
            foreach (PopupControlContainer pane in new[] { RightPaneControlContainer, BottomPaneControlContainer })
                if (pane != null && pane.Parent == popup)
                    popup.Controls.Remove(pane);
            popup.Hide();
            popup.Dispose();
            if (CloseUp != null)
                CloseUp(this, EventArgs.Empty);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Ribbon.Handler
{
    internal static class NamespaceAnchor { }
}
