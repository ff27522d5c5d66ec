/*
 * Shows a notification window for a URI. The constructor registers the window as the static
 * Handle, makes the main form its owner and puts the URI into a text block. Three handlers act on
 * that text: the close button closes the window, a click on the text launches it and then closes
 * the window, and the copy button puts it on the clipboard. Failures are logged and not shown to
 * the user.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;

using AbSettings;

namespace Schirmfoto.Controls.Forms
{
    public partial class NotificationWindow : Window
    {
        /// <summary>
        /// Points to the most recently constructed notification. The handlers below close the
        /// window that was clicked, not necessarily this one.
        /// </summary>
        public static NotificationWindow Handle {
            get;
            set;
        }

        public NotificationWindow(string imageUri)
        {
            Handle = this;
            // InitializeComponent must run before the text is set, because
            // NotificationUriTextBlock stays null until the XAML loader connects it.
            InitializeComponent();
            Owner = MainForm.Handle;
            NotificationUriTextBlock.Text = imageUri;
        }

        private void OnCloseNotificationWindow(object sender, RoutedEventArgs e)
        {
            try {
                Close();
            } catch (Exception ex) {
                AbSettings.G.log("Error on closing notification window! " + ex);
            }
        }

        private void OnOpenUrl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try {
                // Empty text skips the launch, but the window still closes.
                if (!string.IsNullOrEmpty(NotificationUriTextBlock.Text))
                    System.Diagnostics.Process.Start(NotificationUriTextBlock.Text);
                Close();
            } catch (Exception ex) {
                // A failed launch is logged, and the window closes anyway.
                AbSettings.G.log("Error on opening url: " + NotificationUriTextBlock.Text + "Exception: " + ex);
                Close();
            }
        }

        private void CopyUrl_OnClick(object sender, RoutedEventArgs e)
        {
            string url = null;
            try {
                // Empty text leaves url null, so the clipboard is not touched.
                if (!string.IsNullOrEmpty(NotificationUriTextBlock.Text)) url = NotificationUriTextBlock.Text;
                if (url != null) {
                    Clipboard.Clear();
                    Clipboard.SetText(url);
                }
            } catch (ExternalException ex) {
                AbSettings.G.log("Clipboard used by another process! " + ex);
            } catch (ThreadStateException ex) {
                AbSettings.G.log("Current thread isn't stathread! " + ex);
            } catch (ArgumentNullException ex) {
                AbSettings.G.log("Url is null! " + ex);
            }
        }
    }
}
