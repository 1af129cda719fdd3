/*
 * Embedded COM interface for a command bar's control collection, used to add buttons and fetch
 * existing ones.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [Guid("000C0306-0000-0000-C000-000000000046"), TypeIdentifier, ComImport]
    public interface CommandBarControls : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Every argument is optional; AddBeltatorButton passes only Type and Temporary, by name.
        /// </summary>
        [DispId(0x60030000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Add([Optional, In, MarshalAs(UnmanagedType.Struct)] object Type, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Id, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Parameter, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Before, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Temporary);
        /// <summary>
        /// Index is a VARIANT, so a caption string also works as the key.
        /// </summary>
        CommandBarControl this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
