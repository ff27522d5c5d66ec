using System;
using System.IO;
using System.Windows.Forms;
using AbCommons.Enums;
using schirmfoto;
using schirmfoto.common;
using Xunit;

namespace Tests
{
    public class BuyNowFormTests : IDisposable
    {
        /// <summary>
        /// Each test starts without a licence file and with fresh constants, so the licence type
        /// and the stored dialog date never carry over from another test.
        /// </summary>
        public BuyNowFormTests()
        {
            File.Delete(Helpers.LicenceFile);
            Helpers.FreshConstants();
        }

        public void Dispose()
        {
            File.Delete(Helpers.LicenceFile);
        }

        [Fact]
        public void LicenceTypeFollowsTheLicenceFileBesideTheProgram()
        {
            Assert.Equal(LicenseTypeEnum.Licensed_100, Constants.GetLicenseType());
            Assert.False(Constants.IsPlus());
            // Even an empty file switches the type to PlusOpenSource_400; its content is not
            // needed.
            File.WriteAllText(Helpers.LicenceFile, "");
            Assert.Equal(LicenseTypeEnum.PlusOpenSource_400, Constants.GetLicenseType());
            Assert.True(Constants.IsPlus());
        }

        [Fact]
        public void DialogShowsInGermanAndItsButtonSilencesItForAnHour()
        {
            string shownText = null;
            // The handler is set up before ShowIfNecessary runs, so it acts on the dialog once it
            // appears.
            using (Helpers.WhenShown<BuyNowForm>(form =>
            {
                shownText = form.Controls["commandLink2"].Text;
                ((Button)form.Controls["commandLink2"]).PerformClick();
            }))
            {
                Assert.True(BuyNowForm.ShowIfNecessary(false));
            }
            Assert.Equal("Nein, ich möchte kein Trinkgeld geben", shownText);
            // The click stored the current time, so a call within the hour shows nothing and
            // returns false.
            Assert.False(BuyNowForm.ShowIfNecessary(false));

            // Due again once the stored date is more than an hour old.
            Constants.sk.SetEntry(BuyNowForm.KEY_BUY_FORM_DATE, DateTime.Now.AddMinutes(-61));
            using (Helpers.WhenShown<BuyNowForm>(form => form.Close()))
            {
                Assert.True(BuyNowForm.ShowIfNecessary(false));
            }
        }

        [Fact]
        public void PlusLicenceShowsTheDialogOnlyWhenForced()
        {
            File.WriteAllText(Helpers.LicenceFile, "");
            // With a Plus licence the dialog is skipped unless the call forces it.
            Assert.False(BuyNowForm.ShowIfNecessary(false));
            using (Helpers.WhenShown<BuyNowForm>(form => form.Close()))
            {
                Assert.True(BuyNowForm.ShowIfNecessary(true));
            }
            // Closing the window any other way stores nothing.
            Assert.Null(Constants.sk.GetEntry(BuyNowForm.KEY_BUY_FORM_DATE));
        }
    }

    public class SaveDialogTests
    {
        [Fact]
        public void CancelledSaveDialogGivesNoCommand()
        {
            var dialog = new SaveDialog();
            using (Helpers.WhenShown<Form>(form => form.Close()))
            {
                // Closing the form without choosing gives Cancel, no command and no file name.
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            }
            Assert.Equal(SaveDialog.SaveDialogCommand.None, dialog.DialogCommand);
            Assert.Null(dialog.Filename);
        }
    }
}
