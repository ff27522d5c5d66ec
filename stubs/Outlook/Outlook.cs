// Stand-in for Outlook's interop interfaces (Microsoft.Office.Interop.Outlook; Outlook is a host
// program and its interop package is not served): the members that SendEmailViewmodel calls. No
// class here implements them, so without Outlook the program takes its "send failed" path.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlAttachmentType
    {
        olByValue = 1
    }

    public interface Application
    {
        object CreateItem(OlItemType itemType);
    }

    public interface MailItem
    {
        Inspector GetInspector { get; }

        string HTMLBody { get; set; }

        string Body { get; set; }

        string Subject { get; set; }

        Attachments Attachments { get; }

        Recipients Recipients { get; }
    }

    public interface Inspector
    {
        void Display(object modal = null);
    }

    public interface Attachments
    {
        object Add(object source, object type, object position, object displayName);
    }

    public interface Recipients
    {
        Recipient Add(string name);
    }

    public interface Recipient
    {
        bool Resolve();
    }
}
