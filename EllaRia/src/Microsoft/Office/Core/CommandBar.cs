/*
 * Embedded COM interface for an Office command bar; the add-in only reads Controls to add and find
 * buttons.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, TypeIdentifier, Guid("000C0304-0000-0000-C000-000000000046")]
    public interface CommandBar : _IMsoOleAccDispObj, IAccessible
    {
        CommandBarControls Controls { [DispId(0x60040003)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        int Height { [DispId(0x60040008)] get; [DispId(0x60040008)] [param: In] set; }
    }
}
