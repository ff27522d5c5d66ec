using System;
using AbFlexTrans;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using schirmfoto;
using schirmfoto.common;

namespace Example
{
    /// <summary>
    /// Fills the shared values as the programs do, prints the licence type and shows the buy dialog
    /// when it is due.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Constants.sk = new SettingsKeeper(ManagerType.FileManager, Constants.APPNAME);
            Constants.aft = new AbFlexTrans.AbFlexTrans();
            Constants.li = Constants.aft.GetLanguage(Constants.sk)
                           ?? Constants.aft.GetBestLanguageAutoGuess()
                           ?? Constants.aft.GetStandardLanguage();

            Console.WriteLine("Licence: " + Constants.GetLicenseType());
            Console.WriteLine("Dialog shown: " + BuyNowForm.ShowIfNecessary(false));
        }
    }
}
