using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using schirmfoto;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Helpers
    {
        /// <summary>Fills Constants as the programs do, with settings of a fresh application name.</summary>
        public static SettingsKeeper FreshConstants()
        {
            Constants.sk = new SettingsKeeper(ManagerType.FileManager, "schirmfoto-test-" + Guid.NewGuid().ToString("N"));
            Constants.aft = new AbFlexTrans.AbFlexTrans();
            Constants.li = Constants.aft.GetStandardLanguage();
            return Constants.sk;
        }

        /// <summary>The file whose presence beside the program makes the licence PlusOpenSource_400.</summary>
        public static string LicenceFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "schirmfoto.lic"); }
        }

        /// <summary>Runs action on the first open form of type T once it shows, from inside its modal loop.</summary>
        public static Timer WhenShown<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Stop();
                action(form);
            };
            timer.Start();
            return timer;
        }
    }
}
