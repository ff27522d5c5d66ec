/*
 * Backs the dialog that e-mails the editor's image file at C.AttachPath through a route picked in
 * a combo box. SelectEmailClient maps the choice into EmailClient. The FieldEnabled and
 * CredentialsRequired flags are derived from EmailClient, and together with the password box they
 * gate SendEmailCommand. SendEmail dispatches to one route: Outlook automation and MAPI open a
 * compose window for the user, the web-mail routes queue an asynchronous SMTP send, and Custom
 * only puts the file on the clipboard. SMTP routes show OverlayGrid while sending, and
 * SendEmail_SendCompleted or SendEmail's catch collapses it again; most routes end by closing
 * SendEmailWindow.Handle.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Runtime.InteropServices;
using Schirmfoto.Tools;
using Outlook = Microsoft.Office.Interop.Outlook;
using Schirmfoto.Utils;
using Schirmfoto.Controls.Forms;
using AbSettings;
using System.Text;

namespace Schirmfoto.ViewModel
{
    public class SendEmailViewmodel : ViewModelBase
    {
        /// <summary>
        /// Its visibility is only changed through the dispatcher. The SMTP routes make it visible
        /// before queuing a send, and both the completion handler and SendEmail's catch collapse
        /// it.
        /// </summary>
        public Grid OverlayGrid = new Grid();

        /// <summary>
        /// Flags passed together to MAPISendMail: LOGON_UI lets the mail client prompt for a logon,
        /// and DIALOG makes it show the compose window instead of sending silently.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int maxAttachments = 20;

        private int m_lastError = 0;
        private bool _fieldEnabled = false;
        private bool _credentialsRequired = false;
        /// <summary>
        /// Loaded once at construction from the same file that every route attaches.
        /// </summary>
        private BitmapSource _attachThumbImageSource = new BitmapImage(new Uri(C.AttachPath));
        private EmailClientType _emailClient;
        /// <summary>
        /// Defaults shown in the bound text fields until the user edits them; SendEmail uses
        /// whatever the bindings hold at send time.
        /// </summary>
        private string _senderAddress = "example@example.com";
        private string _recipientAddress = "example@example.com";
        /// <summary>
        /// Subject and body start from localized texts, the program name and a fixed attachment
        /// message.
        /// </summary>
        private string _subject = Language.Instance.ProgramName;
        private string _message = Language.Instance.AttachementMessage;

        #region DLL import
        /// <summary>
        /// Entry point of the system's Simple MAPI provider; zero means success. The structures
        /// below use the default sequential layout, so their string fields marshal as ANSI,
        /// matching this declaration.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        static extern int MAPISendMail(IntPtr sess, IntPtr hwnd, MapiMessage message, int flg, int rsv);
        #endregion

        #region Properties
        public bool FieldEnabled
        {
            get
            {
                // Recomputed from EmailClient on every read, so a value stored through the setter
                // only lasts until the next get. Custom yields false and every other client true,
                // which keeps sending disabled for Custom.
                if (EmailClient == EmailClientType.Custom)
                    _fieldEnabled = false;
                else
                    _fieldEnabled = true;
                return _fieldEnabled;
            }
            set
            {
                _fieldEnabled = value;
                InvokePropertyChanged("FieldEnabled");
            }
        }

        public bool CredentialsRequired
        {
            get
            {
                // Also recomputed on each read: Outlook, Thunderbird and Custom need no password
                // here, while every other client type requires a non-empty password box before
                // sending is allowed.
                if (EmailClient == EmailClientType.Outlook ||
                    EmailClient == EmailClientType.Thunderbird ||
                    EmailClient == EmailClientType.Custom)
                    _credentialsRequired = false;
                else
                    _credentialsRequired = true;
                return _credentialsRequired;
            }
            set
            {
                _credentialsRequired = value;
                InvokePropertyChanged("CredentialsRequired");
            }
        }

        public BitmapSource AttachThumbImageSource
        {
            get { return _attachThumbImageSource; }
            set
            {
                _attachThumbImageSource = value;
                InvokePropertyChanged("AttachThumbImageSource");
            }
        }

        public EmailClientType EmailClient
        {
            get { return _emailClient; }
            set
            {
                _emailClient = value;
                InvokePropertyChanged("EmailClient");
            }
        }

        public string SenderAddress
        {
            get { return _senderAddress; }
            set
            {
                _senderAddress = value;
                InvokePropertyChanged("SenderAddress");
            }
        }

        public string RecipientAddress
        {
            get { return _recipientAddress; }
            set
            {
                _recipientAddress = value;
                InvokePropertyChanged("RecipientAddress");
            }
        }

        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                InvokePropertyChanged("Subject");
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                InvokePropertyChanged("Message");
            }
        }
        #endregion

        #region Commands
        #region Send Email Command
        private ICommand _sendEmailCommand;
        public ICommand SendEmailCommand
        {
            get
            {
                // Created lazily on first read and cached, so bindings always get the same
                // instance; the command parameter is expected to be the PasswordBox.
                if (_sendEmailCommand == null)
                    _sendEmailCommand = new RelayCommand(
                    param => this.SendEmail(param),
                        param => this.CanExecuteSendEmail(param)
                    );
                return _sendEmailCommand;
            }
        }

        /// <summary>
        /// Example: Gmail with an empty PasswordBox has CredentialsRequired true and a zero-length
        /// password, so the result is false. Outlook with no parameter at all gives true, because
        /// the password check is skipped and FieldEnabled is true.
        /// </summary>
        private bool CanExecuteSendEmail(object o)
        {
            // Only allow sending when everything is filled in
            PasswordBox p = o as PasswordBox;

            bool readyToSend = true;

            if (CredentialsRequired)
            {
                if (p == null || p.Password.Length == 0)
                    readyToSend = false;
            }

            if (!FieldEnabled)
                readyToSend = false;

            return readyToSend;
        }

        public void SendEmail(object o)
        {
            // The password is read from the PasswordBox at send time; a null or non-PasswordBox
            // parameter leaves it null, and the Outlook and Thunderbird routes never use it.
            PasswordBox p = o as PasswordBox;
            string pwd = null;
            if (p != null)
                pwd = p.Password;
            try
            {
                // Each case hands over the bound fields plus the fixed attachment path. The Custom
                // case does nothing here because its clipboard step happens on selection. SMTP
                // routes return as soon as the send is queued, and the Outlook route handles its
                // own errors, so neither reaches the catch below with a server or Outlook failure.
                switch (EmailClient)
                {
                    case EmailClientType.Outlook:
                        SendViaOutlook(RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.Thunderbird:
                        SendViaMapi(RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.Hotmail:
                        SendViaHotmail(SenderAddress, pwd, RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.Yahoo:
                        SendViaYahoo(SenderAddress, pwd, RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.AOL:
                        SendViaAOL(SenderAddress, pwd, RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.Gmail:
                        SendViaGmail(SenderAddress, pwd, RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.Gmx:
                        SendViaGmx(SenderAddress, pwd, RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.WebDe:
                        SendViaWebDe(SenderAddress, pwd, RecipientAddress, Subject, Message, C.AttachPath);
                        break;
                    case EmailClientType.Custom:
                        break;
                }
                // Prevent the app from asking to overwrite file, if we managed to send the email
                C.IsWorkSaved = true;
            }
            catch (Exception ex)
            {
                // Exceptions land here from two sources: MAPI errors, and failures while building
                // or queuing an SMTP message, such as a missing attachment file, which the SMTP
                // routes log and rethrow.
                G.log("Error sending email! " + ex);
                // A route that failed hides the overlay that it may have shown, and says so.
                Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Collapsed), null);
                MessageBox.Show(Language.Instance.SendingFailled + "\n" + ex.Message, "Failed!");
            }
        }

        /// <summary>
        /// Hands a filled-in mail to the system's MAPI mail client, such as Thunderbird, which shows
        /// it for the user to review and send; this dialog closes once it is sent. Any other outcome
        /// throws.
        /// </summary>
        private void SendViaMapi(string recipient, string subject, string message, string attach)
        {
            // One recipient and one attachment. The counts must match the single entries allocated
            // and written below, because the client reads that many structures from each pointer.
            MapiMessage mapiMessage = new MapiMessage { subject = subject, noteText = message, recipCount = 1, fileCount = 1 };
            // Unmanaged blocks hold the native recipient and file descriptors, since MapiMessage
            // only carries pointers to them.
            mapiMessage.recips = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiRecipDesc)));
            mapiMessage.files = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiFileDesc)));
            // Recipient class 1 is MAPI_TO; position -1 leaves the attachment's place to the client.
            Marshal.StructureToPtr(new MapiRecipDesc { recipClass = 1, name = recipient, address = "SMTP:" + recipient }, mapiMessage.recips, false);
            Marshal.StructureToPtr(new MapiFileDesc { position = -1, path = attach, name = System.IO.Path.GetFileName(attach) }, mapiMessage.files, false);
            try
            {
                // A zero session handle lets the client log on by itself, prompting if needed
                // because of MAPI_LOGON_UI. A zero window handle gives the dialog no owner window.
                // The return code is kept in m_lastError.
                m_lastError = MAPISendMail(IntPtr.Zero, IntPtr.Zero, mapiMessage, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                // DestroyStructure frees the strings that StructureToPtr allocated inside each
                // block, so it must run before FreeHGlobal releases the block it reads from. The
                // finally keeps this cleanup in place even if the call throws.
                Marshal.DestroyStructure(mapiMessage.recips, typeof(MapiRecipDesc));
                Marshal.DestroyStructure(mapiMessage.files, typeof(MapiFileDesc));
                Marshal.FreeHGlobal(mapiMessage.recips);
                Marshal.FreeHGlobal(mapiMessage.files);
            }
            // Any nonzero code becomes an exception that SendEmail logs and reports, and the
            // dialog then stays open.
            if (m_lastError != 0)
                throw new InvalidOperationException("MAPISendMail returned " + m_lastError);
            // Handle is reached through the window type itself; it is only closed after a
            // successful hand-off to the mail client.
            SendEmailWindow.Handle.Close();
        }

        private void SendViaOutlook(string recipient, string subject, string message, string attach)
        {
            try
            {
                // Init outlook
                Microsoft.Office.Interop.Outlook.Application objOutlook = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));
                // The item is only composed here and shown through its inspector; the user sends
                // it from Outlook.
                Outlook.MailItem oMsg = (Outlook.MailItem)objOutlook.CreateItem(Outlook.OlItemType.olMailItem);
                Outlook.Inspector insp = oMsg.GetInspector;

                // Add HTML body, attachments, subject
                oMsg.HTMLBody = message;
                string sDisplayName = subject;
                // Body.Length + 1 places the attachment after the plain text that the HTMLBody
                // assignment produced. For example, a 40-character body gives position 41. The
                // subject doubles as the attachment's display name.
                int iPosition = oMsg.Body.Length + 1;
                int iAttachType = (int)Outlook.OlAttachmentType.olByValue;
                // olByValue embeds a copy of the file in the item instead of linking to it.
                oMsg.Attachments.Add(attach, iAttachType, iPosition, sDisplayName);
                oMsg.Subject = subject;

                // Add recipient and show the message
                oMsg.Recipients.Add(recipient).Resolve();
                // Resolve first matches the typed address against Outlook's address book, then
                // Display shows the compose window without blocking.
                insp.Display();

                // Close window
                SendEmailWindow.Handle.Close();

                // Destroy Outlook object
                objOutlook = null;
            }
            catch
            {
                // Any failure here closes the dialog and shows an Outlook-specific hint. Nothing
                // is rethrown, so SendEmail's catch never sees these errors.
                SendEmailWindow.Handle.Close();
                MessageBox.Show(Language.Instance.OutlookSendFailed, Language.Instance.OutlookSendFailedHint);
                G.log("Error sneding email via outlook! ");
            }
        }

        private void SendViaHotmail(string sender, string password, string recipient, string subject, string message, string attach)
        {
            try
            {
                // Show overlay grid
                Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Visible), null);
                // Sender becomes From and the single recipient To. The Attachment constructor
                // opens the file, which stays open until the completion handler disposes the
                // message.
                MailMessage mail = new MailMessage(sender, recipient, subject, message);
                mail.Attachments.Add(new Attachment(attach));
                mail.IsBodyHtml = true;
                // Configure client. 
                SmtpClient client = new SmtpClient("smtp.live.com")
                {
                    Port = 25,
                    Credentials = new NetworkCredential(sender, password),
                    EnableSsl = true,
                    Timeout = 5000
                };
                // The message itself is passed as user state, so SendEmail_SendCompleted can
                // recover and dispose it along with this client.
                client.SendAsync(mail, mail);
                client.SendCompleted += SendEmail_SendCompleted;
            }
            catch (Exception ex)
            {
                G.log("Error sending via hotmail! " + ex);
                throw;
            }
        }

        /// <summary>
        /// Same flow as SendViaHotmail with a different host: port 25 with SSL, an HTML body and a
        /// 5000 ms timeout.
        /// </summary>
        private void SendViaGmx(string sender, string password, string recipient, string subject, string message, string attach)
        {
            try
            {
                // Show overlay grid
                Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Visible), null);
                MailMessage mail = new MailMessage(sender, recipient, subject, message);
                mail.Attachments.Add(new Attachment(attach));
                mail.IsBodyHtml = true;
                // Configure client. 
                SmtpClient client = new SmtpClient("smtp.gmx.de")
                {
                    Port = 25,
                    Credentials = new NetworkCredential(sender, password),
                    EnableSsl = true,
                    Timeout = 5000
                };
                client.SendAsync(mail, mail);
                client.SendCompleted += SendEmail_SendCompleted;
            }
            catch (Exception ex)
            {
                G.log("Error sending via gmx! " + ex);
                throw;
            }
        }

        /// <summary>
        /// Same flow as SendViaHotmail with a different host and an HTML body.
        /// </summary>
        private void SendViaWebDe(string sender, string password, string recipient, string subject, string message, string attach)
        {
            try
            {
                // Show overlay grid
                Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Visible), null);
                MailMessage mail = new MailMessage(sender, recipient, subject, message);
                mail.Attachments.Add(new Attachment(attach));
                mail.IsBodyHtml = true;
                // Configure client. 
                SmtpClient client = new SmtpClient("smtp.web.de")
                {
                    Port = 25,
                    Credentials = new NetworkCredential(sender, password),
                    EnableSsl = true,
                    Timeout = 5000
                };
                client.SendAsync(mail, mail);
                client.SendCompleted += SendEmail_SendCompleted;
            }
            catch (Exception ex)
            {
                G.log("Error sending via web.de! " + ex);
                throw;
            }
        }

        /// <summary>
        /// Same SMTP flow, but the client is configured property by property on port 587, and the
        /// body is plain text, so any markup in Message shows literally.
        /// </summary>
        public void SendViaYahoo(string sender, string password, string recipient, string subject, string message, string attach)
        {
            try
            {
                // Show overlay grid
                Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Visible), null);
                MailMessage mail = new MailMessage(sender, recipient, subject, message);
                mail.Attachments.Add(new Attachment(attach));
                mail.IsBodyHtml = false;
                SmtpClient client = new SmtpClient();
                client.Credentials = new NetworkCredential(sender, password);

                client.Port = 587;  //for Gmail used 587
                client.Host = "smtp.mail.yahoo.com";
                client.EnableSsl = true;

                client.Timeout = 5000;
                client.SendAsync(mail, mail);
                client.SendCompleted += SendEmail_SendCompleted;
            }
            catch (Exception ex)
            {
                G.log("Error sending via yahoo! " + ex);
                throw;
            }
        }

        /// <summary>
        /// Same as SendViaYahoo with a different host; the handler is attached through an explicit
        /// delegate, which has the same effect as the method-group form.
        /// </summary>
        public void SendViaAOL(string sender, string password, string recipient, string subject, string message, string attach)
        {
            try
            {
                // Show overlay grid
                Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Visible), null);
                MailMessage mail = new MailMessage(sender, recipient, subject, message);
                mail.Attachments.Add(new Attachment(attach));
                mail.IsBodyHtml = false;
                SmtpClient client = new SmtpClient();
                client.Credentials = new NetworkCredential(sender, password);

                client.Port = 587;
                client.Host = "smtp.aol.com";
                client.EnableSsl = true;

                client.Timeout = 5000;
                client.SendAsync(mail, mail);
                client.SendCompleted += new SendCompletedEventHandler(SendEmail_SendCompleted);
            }
            catch (Exception ex)
            {
                G.log("Error sending via aol! " + ex);
                throw;
            }
        }

        /// <summary>
        /// Sets the most options of the SMTP routes: explicit network delivery, default Windows
        /// credentials turned off in favour of the typed ones, a UTF-8 body, an 8000 ms timeout,
        /// and a delivery notification requested only on failure.
        /// </summary>
        public void SendViaGmail(string sender, string password, string recipient, string subject, string message, string attach)
        {
            try
            {
                // Show overlay grid
                Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Visible), null);
                SmtpClient client = new SmtpClient("smtp.gmail.com")
                {
                    Port = 587,
                    EnableSsl = true,
                    Timeout = 8000,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    UseDefaultCredentials = false,
                    Credentials = new NetworkCredential(sender, password)
                };
                MailMessage mail = new MailMessage(sender, recipient, subject, message);
                mail.Attachments.Add(new Attachment(attach));
                mail.IsBodyHtml = true;
                mail.BodyEncoding = Encoding.UTF8;
                mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

                client.SendAsync(mail, mail);
                client.SendCompleted += SendEmail_SendCompleted;
            }
            catch (Exception ex)
            {
                G.log("Error sending via gmail! " + ex);
                throw;
            }
        }

        private void SendEmail_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // UserState is the MailMessage given to SendAsync and sender is the SmtpClient that
            // raised the event; both casts rely on every SMTP route passing them this way.
            MailMessage mail = (MailMessage)e.UserState;
            string subject = mail.Subject;
            // The message, which holds the attachment file open, and the client are released.
            mail.Dispose();
            ((SmtpClient)sender).Dispose();

            // Hide overlay grid and close window
            Application.Current.Dispatcher.BeginInvoke((Action)(() => OverlayGrid.Visibility = Visibility.Collapsed), null);
            // The dialog closes whatever the outcome, so after a failed send only the message box
            // below remains.
            Application.Current.Dispatcher.BeginInvoke((Action)(() => SendEmailWindow.Handle.Close()), null);

            // Let us know, if sending succeeded
            if (e.Cancelled)
                Application.Current.Dispatcher.BeginInvoke((Action)(() => MessageBox.Show(Language.Instance.SendingCancelled, "Cancelled!")), null);
            if (e.Error != null)
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    MessageBox.Show(Language.Instance.SendingFailled + "\n" + e.Error.ToString(), "Failed!")), null);
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() => MessageBox.Show(Language.Instance.SendingSuccessfull, "Successfull!")), null);
            }
        }
        #endregion

        #region SelectEmailClient Command
        private ICommand _selectEmailClientCommand;
        public ICommand SelectEmailClientCommand
        {
            get
            {
                // Lazily created like the send command; the parameter is the ComboBox whose
                // selection changed.
                if (_selectEmailClientCommand == null)
                    _selectEmailClientCommand = new RelayCommand(
                    param => this.SelectEmailClient(param),
                        param => this.CanExecuteSelectEmailClient(param)
                    );
                return _selectEmailClientCommand;
            }
        }

        private bool CanExecuteSelectEmailClient(object o)
        {
            return true;
        }

        public void SelectEmailClient(object o)
        {
            ComboBox c = o as ComboBox;

            try
            {
                if (c != null)
                {
                    // SelectedValue is compared by its string form, so the combo items' values
                    // must match these labels exactly. An unmatched value keeps the previous
                    // client, and a null selection throws into the general catch below.
                    switch (c.SelectedValue.ToString())
                    {
                        case "Outlook":
                            // Writes the backing field directly, so no change notification fires
                            // inside the switch; the notifications raised after it cover the
                            // client and both derived flags.
                            _emailClient = EmailClientType.Outlook;
                            break;
                        case "Thunderbird":
                            _emailClient = EmailClientType.Thunderbird;
                            break;
                        case "Hotmail":
                            _emailClient = EmailClientType.Hotmail;
                            break;
                        case "Yahoo":
                            _emailClient = EmailClientType.Yahoo;
                            break;
                        case "AOL":
                            _emailClient = EmailClientType.AOL;
                            break;
                        case "Gmail":
                            _emailClient = EmailClientType.Gmail;
                            break;
                        case "Gmx":
                            _emailClient = EmailClientType.Gmx;
                            break;
                        case "Web.de":
                            _emailClient = EmailClientType.WebDe;
                            break;
                        case "Custom":
                            _emailClient = EmailClientType.Custom;
                            _fieldEnabled = false;
                            Clipboard.Clear();

                            // Put the attachment on the clipboard as a file drop
                            DataObject dao = new DataObject();
                            // The file path goes on the clipboard as a one-entry file-drop list,
                            // so the user can paste the attachment into any mail program.
                            dao.SetData(DataFormats.FileDrop, new String[] { C.AttachPath }, true);

                            // Passing true keeps the data on the clipboard after this application
                            // exits.
                            Clipboard.SetDataObject(dao, true);

                            // OK closes the dialog through the dispatcher. Cancel leaves it open
                            // with sending disabled, since FieldEnabled is false for Custom.
                            if (MessageBox.Show(Language.Instance.CustomSend + C.AttachPath, Language.Instance.CustomSendHint, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                                Application.Current.Dispatcher.BeginInvoke((Action)(() => SendEmailWindow.Handle.Close()), null);
                            break;
                        default:
                            break;
                    }
                    // Raised for matched and unmatched values alike, so bindings re-read
                    // EmailClient and the recomputed CredentialsRequired and FieldEnabled.
                    InvokePropertyChanged("EmailClient");
                    InvokePropertyChanged("CredentialsRequired");
                    InvokePropertyChanged("FieldEnabled");
                }
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                // Clipboard calls throw ExternalException when another process holds the
                // clipboard, and ThreadStateException off an STA thread. Both are only logged; the
                // client field is already set, but no change notifications are raised.
                G.log("Clipboard used by another process! " + ex);
            }
            catch (System.Threading.ThreadStateException ex)
            {
                G.log("Current thread isn't stathread! " + ex);
            }
            catch (ArgumentNullException ex)
            {
                G.log("Image is null! " + ex);
            }
            catch (Exception ex)
            {
                G.log("Error when selecting font! " + ex);
            }
        }
        #endregion

        #region Close Command
        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_closeCommand == null)
                    _closeCommand = new RelayCommand(
                    param => this.Close(param),
                        param => this.CanExecuteClose(param)
                    );
                return _closeCommand;
            }
        }

        private bool CanExecuteClose(object o)
        {
            // Always allow closing of window
            return true;
        }

        public void Close(object o)
        {
            // Closes the window only when the command parameter is the SendEmailWindow itself; any
            // other parameter does nothing.
            SendEmailWindow w = o as SendEmailWindow;
            try
            {
                if (w != null)
                {
                    w.Close();
                }
            }
            catch (Exception ex)
            {
                G.log("Error when closing email window! " + ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Mirrors the native MAPI message structure field by field. Because it is passed as a
        /// class, it marshals as a pointer to that structure. recips and files point to unmanaged
        /// arrays whose lengths are recipCount and fileCount.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        /// <summary>
        /// Native recipient descriptor; SendViaMapi sets recipClass, name and the address with its
        /// "SMTP:" prefix, and leaves the entry ID empty.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        /// <summary>
        /// Native attachment descriptor: path is the full file path, and name is the file name the
        /// client shows for the attachment.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }
    }
}
