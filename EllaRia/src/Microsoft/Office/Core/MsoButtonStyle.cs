/*
 * Button layout values cross to COM as plain numbers, so each member keeps its explicit value.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoButtonStyle")]
    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonCaption = 2,
        msoButtonIcon = 1,
        /// <summary>
        /// AddBeltatorButton uses this to show the logo beside the caption.
        /// </summary>
        msoButtonIconAndCaption = 3,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndWrapCaptionBelow = 15,
        msoButtonWrapCaption = 14
    }
}
