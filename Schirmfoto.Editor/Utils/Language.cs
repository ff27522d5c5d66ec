using schirmfoto;

namespace Schirmfoto.Utils
{
    /// <summary>The editor's texts, read from the language files of the chosen language.</summary>
    public class Language
    {
        private static Language instance;

        public static Language Instance
        {
            get { return instance ?? (instance = new Language()); }
        }

        public bool IsGerman()
        {
            return Constants.li.LanguageName == "de";
        }

        public string ProgramName
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.programname"); }
        }

        public string AttachementMessage
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.message"); }
        }

        public string OutlookSendFailed
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.outlookfailed"); }
        }

        public string OutlookSendFailedHint
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.outlookfailed.hint"); }
        }

        public string SendingCancelled
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.cancelled"); }
        }

        public string SendingFailled
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.failed"); }
        }

        public string SendingSuccessfull
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.sent"); }
        }

        public string CustomSend
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.custom"); }
        }

        public string CustomSendHint
        {
            get { return Constants.li.GetEntry("schirmfoto.mail.custom.hint"); }
        }
    }
}
