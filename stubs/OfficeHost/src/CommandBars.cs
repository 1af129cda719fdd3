// Stand-in for Office's command bars (the Standard bar, the File menu and its Send To popup) over
// WinForms tool strips. The add-in reaches them through LateBound, by member name: each class
// here has the members of the Office interface it is named after that add-ins call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace OfficeHost
{
    internal class HostCommandBars
    {
        private readonly Dictionary<string, HostCommandBar> bars = new Dictionary<string, HostCommandBar>();

        internal HostCommandBars(ToolStrip standard, ToolStrip file)
        {
            this.bars.Add("Standard", new HostCommandBar(standard));
            this.bars.Add("File", new HostCommandBar(file));
        }

        public HostCommandBar this[object Index]
        {
            get { return this.bars[(string)Index]; }
        }
    }

    internal class HostCommandBar
    {
        private readonly HostCommandBarControls controls;

        internal HostCommandBar(ToolStrip strip)
        {
            this.controls = new HostCommandBarControls(strip);
        }

        public HostCommandBarControls Controls
        {
            get { return this.controls; }
        }
    }

    internal class HostCommandBarControls
    {
        internal readonly ToolStrip Strip;

        internal HostCommandBarControls(ToolStrip strip)
        {
            this.Strip = strip;
        }

        /// <summary>
        /// Adds a button: a menu item on a menu, a tool button on a bar. Arguments left out come as
        /// Missing, which gives the defaults.
        /// </summary>
        public HostCommandBarButton Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            ToolStripItem item = this.Strip is ToolStripDropDown ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            this.Strip.Items.Add(item);
            return new HostCommandBarButton(item);
        }

        /// <summary>
        /// An unknown caption throws, as in Office.
        /// </summary>
        public object this[object Index]
        {
            get
            {
                ToolStripItem item = this.Strip.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == (string)Index);
                if (item == null)
                    throw new ArgumentException("No control has the caption '" + Index + "'.");
                return item.Tag;
            }
        }
    }

    internal class HostCommandBarPopup
    {
        private readonly HostCommandBar commandBar;

        internal HostCommandBarPopup(ToolStripMenuItem item)
        {
            item.Tag = this;
            this.commandBar = new HostCommandBar(item.DropDown);
        }

        public HostCommandBar CommandBar
        {
            get { return this.commandBar; }
        }
    }

    internal class HostCommandBarButton
    {
        internal readonly ToolStripItem Item;
        private Delegate click;
        private object style;

        internal HostCommandBarButton(ToolStripItem item)
        {
            this.Item = item;
            item.Tag = this;
            item.Click += delegate
            {
                if (this.click != null)
                {
                    Type type = this.click.GetType();
                    this.click.DynamicInvoke(LateBound.Wrap(this, type.Assembly), false);
                }
            };
        }

        public void add_Click(Delegate handler)
        {
            this.click = Delegate.Combine(this.click, handler);
        }

        public void remove_Click(Delegate handler)
        {
            this.click = Delegate.Remove(this.click, handler);
        }

        public string Caption { get { return this.Item.Text; } set { this.Item.Text = value; } }
        public string OnAction { get; set; }
        public string Tag { get; set; }
        public string TooltipText { get { return this.Item.ToolTipText; } set { this.Item.ToolTipText = value; } }
        public bool Visible { get { return this.Item.Available; } set { this.Item.Available = value; } }

        /// <summary>
        /// Kept as given: without a picture the button shows its caption only.
        /// </summary>
        public object Picture { get; set; }
        public object Mask { get; set; }

        /// <summary>
        /// An MsoButtonStyle; msoButtonCaption (2) shows the caption alone.
        /// </summary>
        public object Style
        {
            get { return this.style; }
            set
            {
                this.style = value;
                this.Item.DisplayStyle = Convert.ToInt32(value) == 2 ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            }
        }

        public void Delete(object Temporary = null)
        {
            this.Item.Owner.Items.Remove(this.Item);
            this.Item.Dispose();
        }
    }
}
