// Stands in for the VSTO runtime's designer ribbon (Microsoft.Office.Tools.Ribbon): the ribbon, its tabs,
// groups and buttons as the ribbon designer's InitializeComponent builds them. Office draws them from the
// ribbon; here the loader (AddInLoader) shows them in a panel of the host.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class RibbonBase : Component
    {
        private readonly List<RibbonTab> tabs = new List<RibbonTab>();

        protected RibbonBase(RibbonFactory factory)
        {
            this.Factory = factory;
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; private set; }

        public IList<RibbonTab> Tabs
        {
            get { return this.tabs; }
        }

        public event RibbonUIEventHandler Load;

        internal void OnLoad()
        {
            if (this.Load != null)
                this.Load(this, new RibbonUIEventArgs());
        }
    }

    /// <summary>
    /// The add-in's ribbons; one ribbon instance serves every Outlook window here.
    /// </summary>
    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            // Searches the factory's list, which each ribbon joins when it is constructed. If no
            // ribbon of type T was created, this gives null.
            return this.factory.Ribbons.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The context is ignored: every window gets this same collection, cast to T. In VSTO, each
        /// Outlook window has its own ribbon collection.
        /// </summary>
        protected T GetRibbonContextCollection<T>(object context) where T : RibbonCollectionBase
        {
            return (T)this;
        }
    }

    public class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTab();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroup();
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButton();
        }
    }

    public class RibbonComponent
    {
        public string Name { get; set; }

        public string Label { get; set; }
    }

    public class RibbonTab : RibbonComponent
    {
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();

        public IList<RibbonGroup> Groups
        {
            get { return this.groups; }
        }
    }

    public class RibbonGroup : RibbonComponent
    {
        private readonly List<RibbonControl> items = new List<RibbonControl>();

        public IList<RibbonControl> Items
        {
            get { return this.items; }
        }
    }

    public class RibbonControl : RibbonComponent
    {
        private bool enabled = true;

        /// <summary>
        /// Whoever shows the control follows Enabled with it.
        /// </summary>
        internal Action EnabledChanged;

        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                this.enabled = value;
                if (this.EnabledChanged != null)
                    this.EnabledChanged();
            }
        }
    }

    public class RibbonButton : RibbonControl
    {
        public Image Image { get; set; }

        public bool ShowImage { get; set; }

        public event RibbonControlEventHandler Click;

        internal void OnClick()
        {
            if (this.Click != null)
                this.Click(this, new RibbonControlEventArgs());
        }
    }
}
