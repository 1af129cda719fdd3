/*
 * Embeds _IMsoOleAccDispObj by GUID, extending IAccessible and declaring no members.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport, TypeIdentifier, Guid("000C0301-0000-0000-C000-000000000046")]
    public interface _IMsoOleAccDispObj : IAccessible
    {
    }
}
