using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Beltator.OfficeDll;
using System.IO;
using stdole;

namespace EllaRia
{
    /// <summary>The object for implementing an Add-in.</summary>
    /// <seealso class='Connect' />
    [GuidAttribute("1F2BB8BE-6D35-4352-A8A3-D5BCF82B3883"), ProgId("EllaRia.Connect")]
    public partial class Connect : IDTExtensibility2
    {
        /// <summary>
        /// The caption doubles as the lookup key in GetBeltatorButton, so renaming it means
        /// existing buttons with the old caption are no longer found or removed.
        /// </summary>
        const string buttonCaption = "Import to CMx";
        /// <summary>
        /// Tags are not read anywhere in this class; changing them affects only code that sets or
        /// searches by tag.
        /// </summary>
        const string toolbarTag = "CMx v11.1";
        const string menuTag = "CMx Menu v11.1";

        object applicationObject;
        CommandBarButton _toolbarButton = null;
        CommandBarButton _menuButton = null;

        /// <summary>Implements the constructor for the Add-in object. Place your initialization code within this method.</summary>
        public Connect()
        {

        }

        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <param term='application'>Root object of the host application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            // Kept as a plain object because every host call below goes through late-bound
            // reflection.
            applicationObject = application;
            // At host startup the host calls OnStartupComplete itself; for any other connect mode
            // it never will, so it is called here.
            if (connectMode != ext_ConnectMode.ext_cm_Startup)
            {
                OnStartupComplete(ref custom);
            }
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
        /// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            // The same folder must be used by whatever writes the temporary documents, or the
            // cleanup misses them.
            string folder = Path.Combine(Path.GetTempPath(), "Beltator", "QDocs");
            if (Directory.Exists(folder))
            {
                // Delete recursively, ignoring IO and access-denied errors, so a locked or read-only
                // file does not keep the rest of the unload from running.
                try
                {
                    Directory.Delete(folder, true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            try
            {
                // NormalTemplate exists only in some hosts; elsewhere the reflection call throws
                // and the empty catch skips this step.
                object normal = applicationObject.GetType().InvokeMember("NormalTemplate", BindingFlags.GetProperty, null, applicationObject, null);
                // Marking the template saved keeps the host from prompting the user to save it at
                // exit.
                normal.GetType().InvokeMember("Saved", BindingFlags.SetProperty, null, normal, new object[]{true});
            }
            catch { }
            // On host shutdown the host has already called OnBeginShutdown, so it runs here only
            // for other unload modes, keeping buttons from being removed twice.
            if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
            {
                OnBeginShutdown(ref custom);
            }
            // Cleared last, because OnBeginShutdown still needs the application to locate buttons
            // by caption.
            applicationObject = null;
        }

        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />		
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref System.Array custom)
        {
            _toolbarButton = AddBeltatorButton(GetStandardBar(), toolbarTag);
            _menuButton = AddBeltatorButton(GetMenuBar(), menuTag);
        }

        CommandBarButton AddBeltatorButton(CommandBar commandBar, string tag)
        {
            CommandBarButton button = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, Temporary: true);
            button.Caption = buttonCaption;
            button.Tag = tag;
            button.TooltipText = buttonCaption;
            button.Style = MsoButtonStyle.msoButtonIconAndCaption;
            button.OnAction = "!<EllaRia.Connect>";
            button.Visible = true;
            try
            {
                SetIcon(button);
            }
            catch (Exception)
            {
                // Without a picture (Mono's AxHost cannot convert one) the caption still shows.
            }
            button.Click += BeltatorButton_Click;
            return button;
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref System.Array custom)
        {
            // If the field is null or its COM object is stale, Delete throws and the fallback
            // looks the button up again by caption.
            try
            {
                _toolbarButton.Delete();
                _toolbarButton = null;
            }
            catch
            {
                try
                {
                    // The lookup and Delete share one try, so a missing button or bar is silently
                    // ignored.
                    _toolbarButton = GetBeltatorButton(GetStandardBar());
                    _toolbarButton.Delete();
                    _toolbarButton = null;
                }
                catch { }
            }
            try
            {
                _menuButton.Delete();
                _menuButton = null;
            }
            catch
            {
                try
                {
                    _menuButton = GetBeltatorButton(GetMenuBar());
                    _menuButton.Delete();
                    _menuButton = null;
                }
                catch { }
            }

        }

        CommandBars GetCommandBars()
        {
            try
            {
                // Hosts that expose CommandBars on the application object take this path.
                return (CommandBars)applicationObject.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, applicationObject, null);
            }
            catch (Exception)
            {
                // last chance to get command bars. This is a hack for other applications supporting this addin
                object explorer = applicationObject.GetType().InvokeMember("ActiveExplorer", BindingFlags.GetProperty, null, applicationObject, null);
                // Hosts without that property fall back to the active explorer; if there is no
                // explorer this throws to the caller.
                CommandBars commandBars = (CommandBars)explorer.GetType().InvokeMember("CommandBars", BindingFlags.GetProperty, null, explorer, null);
                explorer = null;
                return commandBars;
            }
        }

        CommandBar GetStandardBar()
        {
            CommandBars commandBars = GetCommandBars();
            try
            {
                // Indexing by a missing bar name throws, which is what triggers the fallback.
                return commandBars["Standard"];
            }
            catch (Exception)
            {
                // commandBar["Database"] is a workaround for product not supporting the commands we want to add to.
                return commandBars["Database"];
            }
            finally
            {
                // Dropping the reference in finally lets the COM wrapper be released whether or
                // not a lookup threw.
                commandBars = null;
            }
        }

        CommandBar GetMenuBar()
        {
            CommandBars commandBars = GetCommandBars();
            try
            {
                // The names are matched literally, so this works only where the host names them
                // "File" and "Send To"; otherwise it throws to the caller.
                CommandBarPopup sendToPopup = (CommandBarPopup)commandBars["File"].Controls["Send To"];
                return sendToPopup.CommandBar;
            }
            finally
            {
                commandBars = null;
            }
        }

        CommandBarButton GetBeltatorButton(CommandBar commandBar)
        {
            // Controls are found by caption, so this returns the first control carrying that
            // caption.
            return (CommandBarButton)commandBar.Controls[buttonCaption];
        }

        void SetIcon(CommandBarButton button)
        {
            System.Drawing.Icon icon = Properties.Resources.ZenbeRiaLogo;

            // create ImageList object
            ImageList imageList = new ImageList();
            // The size must be set before Add, because ImageList scales each added icon to this
            // size.
            imageList.ImageSize = new System.Drawing.Size(16, 16);                        // set the image dimensions
            imageList.Images.Add(icon);                                                   // add an image to the list
            System.Drawing.Image image = imageList.Images[0];                                 // retrieve the image
            button.Picture = ImageConverter.ConvertImage(image);                       // get the IPictureDisp object
            // The mask is built only when the list returns a Bitmap.
            if (image is System.Drawing.Bitmap)                                             // the mask must be a bitmap
            {
                System.Drawing.Bitmap bitmap = icon.ToBitmap();                              // icon to bitmap
                // let's suppose the background color of the icon is the RGB value of the pixel
                // located in 0,0. (If the icon is properly corped, it must be a background color
                // pixel. If it is not this trick may fail drawing the icon).
                System.Drawing.Color bgColor = bitmap.GetPixel(0, 0);

                // configure the mask bitmap
                for (int x = 0; x < bitmap.Height; ++x)
                {
                    // Both loops are bounded by Height, so the bitmap is assumed square; a wider
                    // icon would leave columns unmasked.
                    for (int y = 0; y < bitmap.Height; ++y)
                    {
                        // Fully transparent pixels become white and all others black, the
                        // convention the button mask uses to show or hide pixels.
                        bitmap.SetPixel(x, y, (bitmap.GetPixel(x, y).A == 0) ? System.Drawing.Color.White : System.Drawing.Color.Black);
                    }
                }

                // The mask is made from the full-size icon bitmap, not the 16x16 list image, so
                // the two match only when the icon is already 16x16.
                button.Mask = ImageConverter.ConvertImage(bitmap);                    // set the mask image
                bitmap.Dispose();
            }

            // free up the image list (still have the converted image)
            image.Dispose();
            imageList.Dispose();
            imageList = null;
            icon = null;
        }

        void BeltatorButton_Click(CommandBarButton cmdBarbutton, ref bool cancel)
        {
            MSOfficeIntergration officeInterface = new MSOfficeIntergration();
            try
            {
                // Every exception from Import is shown to the user rather than passed back to the
                // host.
                officeInterface.Import(applicationObject);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, buttonCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                officeInterface = null;
            }
        }
    }

    /// <summary>
    /// Subclassing AxHost is the only way to reach its protected static picture converter; no
    /// instance is ever created.
    /// </summary>
    internal class ImageConverter : System.Windows.Forms.AxHost
    {
        public ImageConverter(string clsid) : base(clsid) {}

        static public IPictureDisp ConvertImage(System.Drawing.Image image)
        {
            // AxHost.GetIPictureDispFromPicture() - protected static method
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }
    }
}
