// Stand-in for the maker's registration service (a sign-in service, not rebuilt): registration needs
// the maker's server, which this build does not reach. It tells so and registers nothing.
using System.Windows.Forms;
using AbFlexTrans;
using AbSettingsKeeper;

namespace AbLiteRegistration
{
    public static class LiteRegistrationDefaultGUI
    {
        /// <summary>The settings key that a registration would fill; nothing here fills it.</summary>
        public const string KEY_REGISTRATION = "LiteRegistration";

        public static void ShowRegistrationDialogIfNecessary(LanguageInfo language, SettingsKeeper settings, string affiliate)
        {
            if (settings.GetEntry(KEY_REGISTRATION) != null)
                return;
            MessageBox.Show("Registration needs the maker's server, which this build does not reach.", "Schirmfoto");
        }
    }
}
