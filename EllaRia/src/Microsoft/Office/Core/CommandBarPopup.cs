/*
 * Embedded COM interface for a popup control, whose CommandBar property gives the submenu
 * GetMenuBar adds a button to.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, TypeIdentifier, Guid("000C030A-0000-0000-C000-000000000046")]
    public interface CommandBarPopup : CommandBarControl, _IMsoOleAccDispObj, IAccessible
    {
        CommandBar CommandBar { [DispId(0x60050000)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
