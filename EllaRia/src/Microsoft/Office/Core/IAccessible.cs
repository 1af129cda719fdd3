using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The Active Accessibility interface that every command bar object carries; none of its
    /// members is called here.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("618736E0-3C3D-11CF-810C-00AA00389B71")]
    public interface IAccessible
    {
    }
}
