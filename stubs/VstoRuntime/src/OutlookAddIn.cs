// Stands in for the VSTO runtime's Outlook add-in model (Microsoft.Office.Tools.Outlook): the factory the
// runtime hands the add-in, the base class of the generated add-in class, and form regions.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Outlook
{
    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return this.ribbonFactory;
        }
    }

    /// <summary>
    /// The runtime creates the generated add-in class with the factory and a service provider that
    /// gives the host items, starts it, and shuts it down when Outlook closes.
    /// </summary>
    public abstract class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;

        protected OutlookAddInBase(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        internal RibbonBase[] Ribbons { get; private set; }

        protected T GetHostItem<T>(Type type, string cookie)
        {
            return (T)this.serviceProvider.GetService(type);
        }

        protected virtual void Initialize()
        {
        }

        protected virtual RibbonBase[] CreateRibbonObjects()
        {
            return new RibbonBase[0];
        }

        internal void Start()
        {
            this.Initialize();
            this.Ribbons = this.CreateRibbonObjects();
        }

        internal void Shutdown()
        {
            foreach (RibbonBase ribbon in this.Ribbons)
                ribbon.Dispose();
        }
    }

    public interface IFormRegion
    {
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list)
            : base(list)
        {
        }
    }
}
