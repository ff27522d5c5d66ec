// Stand-in for the maker's update client and server (AbUpdater): written from its callers only.
// The update information (key=value lines: version, url and, where settings changed, settingsupdate=true)
// is read from the address kept in the settings under UpdateInfoAddress: a file path or a loopback URL.
// With none set there is no update.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using AbCommons.Enums;
using AbFlexTrans;
using AbSettingsKeeper;

namespace AbUpdater
{
    public class ManualUpdateCheck
    {
        public const string KEY_UPDATE_INFO_ADDRESS = "UpdateInfoAddress";

        private readonly SettingsKeeper settings;
        private Dictionary<string, string> info = new Dictionary<string, string>();

        public ManualUpdateCheck(string appName, float version, LicenseTypeEnum licenceType, LanguageInfo language, SettingsKeeper settings)
        {
            Version = version;
            this.settings = settings;
        }

        /// <summary>The running version.</summary>
        public float Version { get; }

        /// <summary>The version offered by the update information, or 0 when there is none.</summary>
        public float OfferedVersion
        {
            get
            {
                string value;
                return info.TryGetValue("version", out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
            }
        }

        /// <summary>Where the offered version is downloaded.</summary>
        public string DownloadUrl
        {
            get
            {
                string value;
                return info.TryGetValue("url", out value) ? value : null;
            }
        }

        public void DownloadUpdateInfo()
        {
            info.Clear();
            string address = settings.GetValue(KEY_UPDATE_INFO_ADDRESS, null);
            if (string.IsNullOrEmpty(address))
                return;
            using (var client = new WebClient())
                info = Stubs.KeyValueLines.Parse(client.DownloadString(address).Split('\n'), true);
        }

        /// <summary>The offered version's whole number is above the running one.</summary>
        public bool HasMajorUpdate()
        {
            return Math.Floor(OfferedVersion) > Math.Floor(Version);
        }

        public bool HasSettingsUpdate()
        {
            string value;
            return info.TryGetValue("settingsupdate", out value) && value == "true";
        }
    }
}

namespace AbUpdater.GUI
{
    /// <summary>Shows the offered version and its address.</summary>
    public class GuiBasedUpdateCheck : Form
    {
        public GuiBasedUpdateCheck(ManualUpdateCheck check, LanguageInfo language)
        {
            Text = "Schirmfoto";
            ClientSize = new Size(420, 120);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var link = new LinkLabel
            {
                Name = "lnkDownload",
                Location = new Point(16, 16),
                Size = new Size(388, 60),
                Text = check.OfferedVersion.ToString(CultureInfo.InvariantCulture) + ": " + check.DownloadUrl
            };
            link.LinkClicked += (sender, e) => AbCommons.Internet.InternetTools.OpenURL(check.DownloadUrl);
            var ok = new Button { Text = "OK", Location = new Point(324, 84), DialogResult = DialogResult.OK };
            Controls.Add(link);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
