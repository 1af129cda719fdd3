using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The coclass interface: the button's members from _CommandBarButton plus its Click event.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("000C030E-0000-0000-C000-000000000046")]
    public interface CommandBarButton : _CommandBarButton
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }
}
