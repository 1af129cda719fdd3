// Stands in for the VSTO runtime inside Outlook (the VSTO loader): reads the add-in's application manifest,
// creates the entry point class it names with the Outlook factory, gives it the host's Application, starts
// it, raises its ribbons' Load, and shows their groups with buttons in a panel, as Office shows them on its
// ribbon. Disposing it shuts the add-in down, as closing Outlook does.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public sealed class AddInLoader : IServiceProvider, IDisposable
    {
        private readonly object application;
        private readonly OutlookAddInBase addIn;

        public AddInLoader(string manifestPath, object application)
        {
            this.application = application;

            XmlDocument manifest = new XmlDocument();
            manifest.Load(manifestPath);
            XmlElement entryPoint = (XmlElement)manifest.SelectSingleNode("//entryPoint");
            string assemblyName = ((XmlElement)entryPoint.SelectSingleNode("assemblyIdentity")).GetAttribute("name");

            // Each load gets its own copy of the add-in's assembly, and so its own statics (Globals), as
            // each add-in gets its own application domain from VSTO.
            Assembly assembly = Assembly.Load(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestPath)), assemblyName + ".dll")));
            this.addIn = (OutlookAddInBase)Activator.CreateInstance(assembly.GetType(entryPoint.GetAttribute("class"), true), new Factory(), this);
            this.addIn.Start();

            foreach (RibbonBase ribbon in this.addIn.Ribbons)
                ribbon.OnLoad();
        }

        /// <summary>
        /// The add-in's host items: the Outlook Application.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this.application) ? this.application : null;
        }

        /// <summary>
        /// One panel for each window that shows the ribbon: the explorer and each inspector.
        /// </summary>
        public Control CreateRibbonPanel()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Top };

            foreach (RibbonBase ribbon in this.addIn.Ribbons)
                foreach (RibbonTab tab in ribbon.Tabs)
                    foreach (RibbonGroup group in tab.Groups)
                    {
                        GroupBox box = new GroupBox { Text = group.Label, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                        FlowLayoutPanel items = new FlowLayoutPanel { Location = new Point(3, 16), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };

                        foreach (RibbonButton ribbonButton in group.Items)
                        {
                            Button button = new Button { Name = ribbonButton.Name, Text = ribbonButton.Label, AutoSize = true, Enabled = ribbonButton.Enabled };
                            if (ribbonButton.ShowImage)
                            {
                                button.Image = ribbonButton.Image;
                                button.TextImageRelation = TextImageRelation.ImageAboveText;
                            }

                            Action follow = delegate { button.Enabled = ribbonButton.Enabled; };
                            ribbonButton.EnabledChanged += follow;
                            button.Disposed += delegate { ribbonButton.EnabledChanged -= follow; };
                            button.Click += delegate { ribbonButton.OnClick(); };
                            items.Controls.Add(button);
                        }

                        box.Controls.Add(items);
                        panel.Controls.Add(box);
                    }

            return panel;
        }

        public void Dispose()
        {
            this.addIn.Shutdown();
        }
    }
}
