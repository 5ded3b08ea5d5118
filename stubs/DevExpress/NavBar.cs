// Stand-in (see README): DevExpress.XtraNavBar navigation bar drawn with GDI+ on plain WinForms (not the vendor's library).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText }
    public enum NavBarDragDrop { None }
    public enum NavBarViewKind { NavigationPane }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        internal NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public class NavBarAppearances
    {
        private readonly AppearanceObject background = new AppearanceObject();
        public AppearanceObject Background { get { return background; } }
    }

    /// <summary>
    /// These options are only stored and the bar never reads them, so no expand button, overflow
    /// panel or splitter is drawn and the width is not changed; in DevExpress they control those
    /// parts of the navigation pane.
    /// </summary>
    public class OptionsNavPane
    {
        public int ExpandedWidth { get; set; }
        public bool ShowExpandButton { get; set; }
        public bool ShowOverflowPanel { get; set; }
        public bool ShowSplitter { get; set; }
    }

    /// <summary>An applet entry: caption, images, enabled state and hint; LinkClicked runs it.</summary>
    public class NavBarItem : Component
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private string caption = string.Empty, hint;
        private bool enabled = true;
        private Image largeImage, smallImage;
        internal NavBarControl NavBar;

        public NavBarItem() { appearance.Changed += delegate { OnChanged(); }; }

        public event NavBarLinkEventHandler LinkClicked;

        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnChanged(); } }
        public string Name { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public string Hint { get { return hint; } set { hint = value; OnChanged(); } }
        public Image LargeImage { get { return largeImage; } set { largeImage = value; OnChanged(); } }
        public Image SmallImage { get { return smallImage; } set { smallImage = value; OnChanged(); } }
        public AppearanceObject Appearance { get { return appearance; } }

        private void OnChanged()
        {
            if (NavBar != null)
                NavBar.OnLayoutChanged();
        }

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            if (LinkClicked != null)
                LinkClicked(this, new NavBarLinkEventArgs(link));
        }
    }

    public class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
        internal NavBarGroup Group { get; set; }
        public string Caption { get { return Item.Caption; } }
    }

    public class NavBarItemLinkCollection : IEnumerable
    {
        private readonly NavBarGroup group;
        private readonly List<NavBarItemLink> links = new List<NavBarItemLink>();
        internal NavBarItemLinkCollection(NavBarGroup group) { this.group = group; }

        public int Count { get { return links.Count; } }
        public NavBarItemLink this[int index] { get { return links[index]; } }

        internal NavBarItemLink Add(NavBarItem item)
        {
            NavBarItemLink link = new NavBarItemLink(item);
            link.Group = group;
            links.Add(link);
            group.OnLinksChanged();
            return link;
        }

        public IEnumerator GetEnumerator() { return links.ToArray().GetEnumerator(); }
    }

    public class NavBarGroup : Component
    {
        private readonly string caption;
        private NavBarGroupStyle groupStyle;
        private readonly NavBarItemLinkCollection itemLinks;
        internal NavBarControl NavBar;

        public NavBarGroup(string caption) { itemLinks = new NavBarItemLinkCollection(this); this.caption = caption ?? string.Empty; }

        internal string Caption { get { return caption; } }
        public bool Expanded { get; set; }
        public NavBarGroupStyle GroupStyle { get { return groupStyle; } set { groupStyle = value; OnLinksChanged(); } }
        public NavBarItemLinkCollection ItemLinks { get { return itemLinks; } }

        /// <summary>Creates a new item and adds a link to it.</summary>
        public NavBarItemLink AddItem() { return itemLinks.Add(new NavBarItem()); }

        internal void OnLinksChanged()
        {
            if (NavBar == null)
                return;
            foreach (NavBarItemLink l in itemLinks)
                l.Item.NavBar = NavBar;
            NavBar.OnLayoutChanged();
        }
    }

    public class NavBarGroupCollection : IEnumerable
    {
        private readonly NavBarControl navBar;
        private readonly List<NavBarGroup> groups = new List<NavBarGroup>();
        internal NavBarGroupCollection(NavBarControl navBar) { this.navBar = navBar; }

        public int Count { get { return groups.Count; } }
        public NavBarGroup this[int index] { get { return groups[index]; } }

        public NavBarGroup Add(NavBarGroup group)
        {
            groups.Add(group);
            group.NavBar = navBar;
            group.OnLinksChanged();
            return group;
        }

        private void Remove(NavBarGroup group)
        {
            if (groups.Remove(group))
            {
                group.NavBar = null;
                navBar.OnGroupRemoved(group);
            }
        }

        public void Clear() { foreach (NavBarGroup g in groups.ToArray()) Remove(g); }
        public IEnumerator GetEnumerator() { return groups.ToArray().GetEnumerator(); }
    }

    /// <summary>
    /// The navigation bar, a navigation pane: it shows the active group's caption, its links (icon and caption), and
    /// a button per group at the bottom. A click on an enabled link raises the item's LinkClicked; disabled links are
    /// greyed; the hint shows as a tooltip.
    /// </summary>
    public class NavBarControl : Control, ISupportInitialize
    {
        private const int HeaderHeight = 26, GroupButtonHeight = 28;
        private readonly NavBarGroupCollection groups;
        private readonly NavBarAppearances appearance = new NavBarAppearances();
        private readonly OptionsNavPane optionsNavPane = new OptionsNavPane();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<KeyValuePair<Rectangle, object>> areas = new List<KeyValuePair<Rectangle, object>>();
        private NavBarGroup activeGroup;
        private NavBarItemLink selectedLink;
        private object hot;
        private int scroll;

        public NavBarControl()
        {
            groups = new NavBarGroupCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            UserLookAndFeel.Default.StyleChanged += delegate { Invalidate(); };
        }

        public NavBarGroupCollection Groups { get { return groups; } }
        public NavBarAppearances Appearance { get { return appearance; } }
        public OptionsNavPane OptionsNavPane { get { return optionsNavPane; } }
        /// <summary>
        /// AllowSelectedLink is never read, and a click never sets SelectedLink, so a link is
        /// highlighted as selected only when code assigns it; in DevExpress, when this is true, a
        /// clicked link becomes the selected one.
        /// </summary>
        public bool AllowSelectedLink { get; set; }
        public string ContentButtonHint { get; set; }
        public NavBarDragDrop DragDropFlags { get; set; }
        /// <summary>
        /// PaintStyleKind and View are stored but never read, and the bar is always laid out and
        /// drawn as a navigation pane; in DevExpress they choose the view that paints the bar.
        /// </summary>
        public NavBarViewKind PaintStyleKind { get; set; }
        public DevExpress.XtraNavBar.ViewInfo.BaseViewInfoRegistrator View { get; set; }

        public NavBarGroup ActiveGroup
        {
            get { return activeGroup; }
            set
            {
                if (activeGroup == value)
                    return;
                activeGroup = value;
                scroll = 0;
                Invalidate();
            }
        }

        public NavBarItemLink SelectedLink
        {
            get { return selectedLink; }
            set { selectedLink = value; Invalidate(); }
        }

        public void BeginInit() { }
        public void EndInit() { }

        internal void OnLayoutChanged()
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(OnLayoutChanged));
                return;
            }
            Invalidate();
        }

        internal void OnGroupRemoved(NavBarGroup g)
        {
            if (activeGroup == g)
                activeGroup = null;
            if (selectedLink != null && selectedLink.Group == g)
                selectedLink = null;
            Invalidate();
        }

        private static bool Large(NavBarGroup g)
        {
            return g.GroupStyle == NavBarGroupStyle.LargeIconsText;
        }

        private void Layout(Graphics g, bool paint)
        {
            areas.Clear();
            Color skin = UserLookAndFeel.Default.SkinColor;
            Color skinText = UserLookAndFeel.Default.SkinTextColor;
            if (paint)
            {
                using (Brush b = new SolidBrush(ControlPaint.LightLight(skin)))
                    g.FillRectangle(b, ClientRectangle);
            }
            List<NavBarGroup> visible = new List<NavBarGroup>();
            foreach (NavBarGroup grp in groups)
                visible.Add(grp);

            int bottom = Height;
            // one button per group at the bottom
            for (int i = visible.Count - 1; i >= 0; i--)
            {
                bottom -= GroupButtonHeight;
                Rectangle r = new Rectangle(0, bottom, Width, GroupButtonHeight);
                areas.Add(new KeyValuePair<Rectangle, object>(r, visible[i]));
                if (paint)
                    DrawGroupHeader(g, r, visible[i], visible[i] == activeGroup, skin, skinText);
            }

            int y = -scroll;
            foreach (NavBarGroup grp in visible)
            {
                if (grp != activeGroup)
                    continue;
                // a navigation pane keeps the active group's caption at the top
                Rectangle header = new Rectangle(0, 0, Width, HeaderHeight);
                paneHeader = header;
                if (paint)
                    DrawGroupHeader(g, header, grp, false, skin, skinText);
                y += HeaderHeight + 4;
                bool large = Large(grp);
                foreach (NavBarItemLink link in grp.ItemLinks)
                {
                    int h = large ? 58 : 30;
                    Rectangle r = new Rectangle(4, y, Width - 8, h);
                    if (r.Bottom > HeaderHeight && r.Y < bottom)
                    {
                        areas.Add(new KeyValuePair<Rectangle, object>(r, link));
                        if (paint)
                            DrawLink(g, r, link, large);
                    }
                    y += h + 2;
                }
            }
            if (paint)
            {
                // keep the caption and the group buttons on top of links that scrolled under them
                if (activeGroup != null)
                    DrawGroupHeader(g, paneHeader, activeGroup, false, skin, skinText);
                foreach (KeyValuePair<Rectangle, object> a in areas)
                    if (a.Value is NavBarGroup)
                        DrawGroupHeader(g, a.Key, (NavBarGroup)a.Value, a.Value == activeGroup, skin, skinText);
            }
            contentHeight = y + scroll;
            linkAreaBottom = bottom;
            if (scroll > 0 || y > bottom)
            {
                Rectangle up = new Rectangle(Width - 20, HeaderHeight + 2, 18, 16);
                Rectangle down = new Rectangle(Width - 20, bottom - 18, 18, 16);
                areas.Insert(0, new KeyValuePair<Rectangle, object>(up, ScrollUp));
                areas.Insert(0, new KeyValuePair<Rectangle, object>(down, ScrollDown));
                if (paint)
                {
                    ControlPaint.DrawScrollButton(g, up, ScrollButton.Up, scroll > 0 ? ButtonState.Normal : ButtonState.Inactive);
                    ControlPaint.DrawScrollButton(g, down, ScrollButton.Down, y > bottom ? ButtonState.Normal : ButtonState.Inactive);
                }
            }
        }

        private static readonly object ScrollUp = new object(), ScrollDown = new object();
        private int linkAreaBottom;
        private Rectangle paneHeader;

        private void ScrollBy(int delta)
        {
            int max = Math.Max(0, contentHeight - linkAreaBottom + 4);
            scroll = Math.Max(0, Math.Min(max, scroll + delta));
            Invalidate();
        }

        private int contentHeight;

        private void DrawGroupHeader(Graphics g, Rectangle r, NavBarGroup grp, bool active, Color skin, Color skinText)
        {
            bool isHot = hot == grp;
            using (Brush b = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(r.X, r.Y, Math.Max(1, r.Width), Math.Max(1, r.Height)),
                active || isHot ? Color.FromArgb(255, 231, 162) : ControlPaint.Light(skin), active || isHot ? Color.FromArgb(255, 189, 105) : skin,
                System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                g.FillRectangle(b, r);
            g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            using (Font f = new Font(Font, FontStyle.Bold))
                TextRenderer.DrawText(g, grp.Caption, f, new Rectangle(r.X + 6, r.Y, r.Width - 6, r.Height), active || isHot ? Color.Black : skinText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        private void DrawLink(Graphics g, Rectangle r, NavBarItemLink link, bool large)
        {
            NavBarItem item = link.Item;
            if (link == selectedLink || (hot == link && item.Enabled))
            {
                using (Brush b = new SolidBrush(link == selectedLink ? Color.FromArgb(255, 214, 154) : Color.FromArgb(255, 244, 204)))
                    g.FillRectangle(b, r);
                g.DrawRectangle(Pens.Goldenrod, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
            Color text = item.Enabled ? Color.Black : Color.Gray;
            Image img = large ? (item.LargeImage ?? item.SmallImage) : (item.SmallImage ?? item.LargeImage);
            TextFormatFlags wrap = item.Appearance.TextOptions.WordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            if (large)
            {
                Rectangle ir = new Rectangle(r.X + (r.Width - 32) / 2, r.Y + 3, 32, 32);
                if (img != null)
                    DrawImage(g, img, ir, item.Enabled);
                TextRenderer.DrawText(g, item.Caption, Font, new Rectangle(r.X, r.Y + 37, r.Width, r.Height - 37), text, TextFormatFlags.HorizontalCenter | wrap);
            }
            else
            {
                Rectangle ir = new Rectangle(r.X + 3, r.Y + 3, 24, 24);
                if (img != null)
                    DrawImage(g, img, ir, item.Enabled);
                TextRenderer.DrawText(g, item.Caption, Font, new Rectangle(r.X + 32, r.Y, r.Width - 32, r.Height), text, TextFormatFlags.VerticalCenter | wrap);
            }
        }

        private static void DrawImage(Graphics g, Image img, Rectangle r, bool enabled)
        {
            if (enabled)
                g.DrawImage(img, r);
            else
                using (Bitmap b = new Bitmap(img, r.Size))
                    ControlPaint.DrawImageDisabled(g, b, r.X, r.Y, Color.Transparent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Layout(e.Graphics, true);
        }

        private object HitTest(Point p)
        {
            // scroll and group buttons first: they lie over scrolled links
            foreach (KeyValuePair<Rectangle, object> a in areas)
                if ((a.Value is NavBarGroup || a.Value == ScrollUp || a.Value == ScrollDown) && a.Key.Contains(p))
                    return a.Value;
            foreach (KeyValuePair<Rectangle, object> a in areas)
                if (a.Key.Contains(p))
                    return a.Value;
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            object h = HitTest(e.Location);
            if (h == hot)
                return;
            hot = h;
            NavBarItemLink link = h as NavBarItemLink;
            toolTip.Hide(this);
            if (link != null && !string.IsNullOrEmpty(link.Item.Hint))
                toolTip.Show(link.Item.Hint, this, e.X + 12, e.Y + 20, 5000);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            toolTip.Hide(this);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollBy(-e.Delta / 4);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            object h = HitTest(e.Location);
            NavBarGroup grp = h as NavBarGroup;
            NavBarItemLink link = h as NavBarItemLink;
            if (h == ScrollUp || h == ScrollDown)
                ScrollBy(h == ScrollUp ? -60 : 60);
            else if (grp != null)
                ActiveGroup = grp;
            else if (link != null)
                PerformLinkClick(link);
        }

        /// <summary>Clicks a link as the mouse would (nothing happens for a disabled one).</summary>
        private void PerformLinkClick(NavBarItemLink link)
        {
            if (link == null || !link.Item.Enabled)
                return;
            link.Item.RaiseLinkClicked(link);
        }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseViewInfoRegistrator { }
    public class SkinNavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator { }
}
