namespace Beltator.OutlookAddIn
{
    partial class OutlookRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OutlookRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.tabBeltator = this.Factory.CreateRibbonTab();
            this.groupBeltator = this.Factory.CreateRibbonGroup();
            this.buttonImport = this.Factory.CreateRibbonButton();
            // 
            // tabBeltator
            // 
            this.tabBeltator.Groups.Add(this.groupBeltator);
            this.tabBeltator.Label = "Beltator";
            this.tabBeltator.Name = "tabBeltator";
            // 
            // groupBeltator
            // 
            this.groupBeltator.Items.Add(this.buttonImport);
            this.groupBeltator.Label = "Beltator";
            this.groupBeltator.Name = "groupBeltator";
            // 
            // buttonImport
            // 
            this.buttonImport.Image = global::Beltator.OutlookAddIn.Properties.Resources.Import;
            this.buttonImport.Label = "Import";
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.ShowImage = true;
            this.buttonImport.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonImport_Click);
            // 
            // OutlookRibbon
            // 
            this.Tabs.Add(this.tabBeltator);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.BeltatorRibbon_Load);
        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabBeltator;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupBeltator;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonImport;
    }
}
