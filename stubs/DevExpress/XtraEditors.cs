// Stand-in for the commercial skin and editor suite (DevExpress, not served): plain WinForms controls
// under the names that the 2.0 editor uses.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }

        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabPageCollection
    {
        private readonly TabControl owner;

        internal XtraTabPageCollection(TabControl owner)
        {
            this.owner = owner;
        }

        public XtraTabPage this[int index]
        {
            get { return (XtraTabPage)owner.TabPages[index]; }
        }

        public void AddRange(XtraTabPage[] pages)
        {
            owner.TabPages.AddRange(pages);
        }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage selected;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
        }

        public new XtraTabPageCollection TabPages { get; }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        /// <summary>A page that is not added yet is selected once it is (the designer sets it first).</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return (XtraTabPage)SelectedTab; }
            set
            {
                selected = value;
                if (base.TabPages.Contains(value))
                    SelectedTab = value;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            XtraTabPage previous = selected;
            selected = SelectedTabPage;
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, selected));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (selected != null && base.TabPages.Contains(selected))
                SelectedTab = selected;
        }
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>The suite's office skins; the plain controls here have none to register.</summary>
    public static class OfficeSkins
    {
        public static void Register()
        {
        }
    }
}

namespace DevExpress.Skins
{
    /// <summary>The suite's skinned window frames; the plain windows here keep the system's frame.</summary>
    public static class SkinManager
    {
        public static void EnableFormSkins()
        {
        }
    }
}
