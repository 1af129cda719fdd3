using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, TypeIdentifier, Guid("000C0302-0000-0000-C000-000000000046")]
    public interface CommandBars : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Index may be a 1-based position or a bar name; an unknown name makes the lookup throw.
        /// </summary>
        CommandBar this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
