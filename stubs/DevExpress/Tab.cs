// Stand-in (see README): DevExpress.XtraTab and DevExpress.XtraGrid as thin subclasses of TabControl and DataGridView (not the vendor's library).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Imitates the DevExpress tab control and grid on WinForms: a change of tab raises
    /// SelectedPageChanged only when the selected page differs from the last one seen, and a grid
    /// view's Editable option sets the grid's ReadOnly when that view is the grid's main view.
    /// </summary>
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    /// <summary>
    /// Unlike DevExpress, whose arguments carry the new and the previous page, these carry no page,
    /// so handlers must read SelectedTabPage.
    /// </summary>
    public class TabPageChangedEventArgs : EventArgs
    {
        internal TabPageChangedEventArgs() { }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { UseVisualStyleBackColor = true; }
    }

    /// <summary>A tab control: SelectedTabPage switches pages and SelectedPageChanged reports a change of page.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage lastPage;

        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(); }
        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            XtraTabPage page = SelectedTabPage;
            if (page == lastPage)
                return;
            lastPage = page;
            if (SelectedPageChanged != null)
                SelectedPageChanged(this, new TabPageChangedEventArgs());
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // the first page added becomes the selected one without a SelectedIndexChanged
            if (lastPage == null && SelectedTabPage != null)
                lastPage = SelectedTabPage;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // Mono moves the selected index off a removed last page only after this call
            if (e.Control == lastPage && SelectedIndex < TabCount)
                OnSelectedIndexChanged(EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraGrid
{
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    /// <summary>A grid showing its DataSource (e.g. a DataTable) through its main view's options.</summary>
    public class GridControl : DataGridView
    {
        private readonly List<BaseView> viewCollection = new List<BaseView>();
        private BaseView mainView;

        public GridControl()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BackgroundColor = System.Drawing.SystemColors.Window;
        }

        public List<BaseView> ViewCollection { get { return viewCollection; } }

        public BaseView MainView
        {
            get { return mainView; }
            set { mainView = value; if (value != null) value.GridControl = this; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        public string Name { get; set; }
        public GridControl GridControl { get { return gridControl; } set { gridControl = value; ApplyOptions(); } }
        internal virtual void ApplyOptions() { }
        public void BeginInit() { }
        public void EndInit() { ApplyOptions(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public class GridOptionsBehavior
    {
        private readonly GridView view;
        private bool editable = true;
        internal GridOptionsBehavior(GridView view) { this.view = view; }
        public bool Editable { get { return editable; } set { editable = value; view.ApplyOptions(); } }
    }

    public class GridOptionsView
    {
        /// <summary>
        /// This value is only stored: the grid shows no group panel either way, unlike DevExpress.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
    }

    /// <summary>The table view of a grid: Editable false makes the grid read-only.</summary>
    public class GridView : BaseView
    {
        private readonly GridOptionsBehavior optionsBehavior;
        private readonly GridOptionsView optionsView = new GridOptionsView();

        public GridView() { optionsBehavior = new GridOptionsBehavior(this); }

        public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public GridOptionsView OptionsView { get { return optionsView; } }

        internal override void ApplyOptions()
        {
            if (GridControl != null && GridControl.MainView == this)
                GridControl.ReadOnly = !optionsBehavior.Editable;
        }
    }
}
