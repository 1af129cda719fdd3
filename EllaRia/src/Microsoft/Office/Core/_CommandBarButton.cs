/*
 * Embedded COM interface for a command bar button, declaring only the members the add-in sets or
 * calls: caption, tag, style, picture, mask, action and Delete.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [Guid("000C030E-0000-0000-C000-000000000046"), TypeIdentifier, ComImport]
    public interface _CommandBarButton : CommandBarControl, _IMsoOleAccDispObj, IAccessible
    {
        string Caption { [DispId(0x60040003)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x60040003)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The add-in omits Temporary; if Delete throws, OnBeginShutdown looks the button up again
        /// by caption.
        /// </summary>
        [DispId(0x60040007)]
        void Delete([Optional, In, MarshalAs(UnmanagedType.Struct)] object Temporary);
        bool Enabled { [DispId(0x6004000A)] get; [DispId(0x6004000A)] [param: In] set; }
        int Height { [DispId(0x6004000D)] get; [DispId(0x6004000D)] [param: In] set; }
        /// <summary>
        /// AddBeltatorButton sets this to a string naming the add-in's ProgId.
        /// </summary>
        string OnAction { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x6004001A)] get; [DispId(0x6004001A)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Holds the toolbar or menu tag, so the two copies of the button differ.
        /// </summary>
        string Tag { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60040023)] get; [DispId(0x60040023)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string TooltipText { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60040025)] get; [DispId(0x60040025)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        bool Visible { [DispId(0x60040029)] get; [DispId(0x60040029)] [param: In] set; }
        MsoButtonStyle Style { [DispId(0x6005000A)] get; [DispId(0x6005000A)] [param: In] set; }
        stdole.IPictureDisp Picture { [DispId(0x6005000E)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(0x6005000E)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// SetIcon paints fully transparent pixels white and all others black before converting.
        /// </summary>
        stdole.IPictureDisp Mask { [DispId(0x60050010)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(0x60050010)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }
}
