/*
 * Shows a modal prompt to non-Plus users, throttled by a timestamp kept in the shared settings
 * keeper. ShowIfNecessary builds the form, fills its captions from the language entries and blocks
 * in ShowDialog. Either command link stores the current time under KEY_BUY_FORM_DATE and closes,
 * which suppresses the prompt for the next hour. The first link also opens the payment address.
 * Closing the window any other way stores nothing, so the prompt returns at the next check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Vista_Api;

namespace schirmfoto.common
{
    public class BuyNowForm : Form
    {
        public const String KEY_BUY_FORM_DATE = "schirmfoto.TipFormDate";

        public BuyNowForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true whenever the dialog was shown, whatever the user chose. Setting force
        /// bypasses both the licence check and the time check.
        /// </summary>
        public static bool ShowIfNecessary(bool force)
        {
            if (force || isNecessary())
            {
                BuyNowForm frm = new BuyNowForm();
                frm.InitLanguage();
                frm.ShowDialog();

                return true;
            }

            return false;
        }

        private static bool isNecessary()
        {
            if (Constants.GetLicenseType() == AbCommons.Enums.LicenseTypeEnum.PlusOpenSource_400)
                return false;

            // Settings are read only after the licence test, so Plus installs never touch them.
            var obj = Constants.sk.GetEntry(KEY_BUY_FORM_DATE);
            if (obj == null)
                return true;

            if (!obj.DateValue.HasValue)
                return true;

            // If the stored time is 10:00 and it is now 11:30, that is 1.5 hours, so the prompt
            // shows. At 10:45 it is 0.75 hours, so it is skipped. Exactly one hour, or a negative
            // span after a clock change, also skips it.
            TimeSpan diff = DateTime.Now - obj.DateValue.Value;
            if (diff.TotalHours > 1)
                return true;

            return false;
        }

        private void commandLink2_Click(object sender, EventArgs e)
        {
            Constants.sk.SetEntry(KEY_BUY_FORM_DATE, DateTime.Now);
            this.Close();
        }

        private void commandLink1_Click(object sender, EventArgs e)
        {
            AbCommons.Internet.InternetTools.OpenURL(Constants.li.GetEntry("schirmfoto.pay"));
            Constants.sk.SetEntry(KEY_BUY_FORM_DATE, DateTime.Now);
            this.Close();
        }

        private void InitLanguage()
        {
            this.lblMain.Text = Constants.li.GetEntry("schirmfoto.buy.main");
            this.commandLink1.Text = Constants.li.GetEntry("schirmfoto.buy.yes");
            this.commandLink1.Description = Constants.li.GetEntry("schirmfoto.buy.yes.desc");
            this.commandLink2.Text = Constants.li.GetEntry("schirmfoto.buy.no");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitLanguage later replaces the label and link texts set here; the window title and icon
        /// stay as set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuyNowForm));
            this.commandLink1 = new Vista_Api.CommandLink();
            this.commandLink2 = new Vista_Api.CommandLink();
            this.lblMain = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // commandLink1
            // 
            this.commandLink1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.commandLink1.BackColor = System.Drawing.Color.White;
            this.commandLink1.Description = "Mit einem kleinen Trinkgeld von 10,- € sichern Sie die Weiterentwicklung und erh" +
    "alten von uns \"Schirmfoto Plus\"";
            this.commandLink1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.commandLink1.Location = new System.Drawing.Point(80, 182);
            this.commandLink1.Name = "commandLink1";
            this.commandLink1.Size = new System.Drawing.Size(400, 86);
            this.commandLink1.TabIndex = 0;
            this.commandLink1.TabStop = false;
            this.commandLink1.Text = "Ja, ich gebe ein kleines Trinkgeld";
            this.commandLink1.UseVisualStyleBackColor = true;
            this.commandLink1.Click += new System.EventHandler(this.commandLink1_Click);
            // 
            // commandLink2
            // 
            this.commandLink2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.commandLink2.BackColor = System.Drawing.Color.White;
            this.commandLink2.Description = null;
            this.commandLink2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.commandLink2.Location = new System.Drawing.Point(80, 277);
            this.commandLink2.Name = "commandLink2";
            this.commandLink2.Size = new System.Drawing.Size(400, 52);
            this.commandLink2.TabIndex = 1;
            this.commandLink2.TabStop = false;
            this.commandLink2.Text = "Nein, ich möchte kein Trinkgeld geben";
            this.commandLink2.UseVisualStyleBackColor = true;
            this.commandLink2.Click += new System.EventHandler(this.commandLink2_Click);
            // 
            // lblMain
            // 
            this.lblMain.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMain.Location = new System.Drawing.Point(12, 6);
            this.lblMain.Name = "lblMain";
            this.lblMain.Size = new System.Drawing.Size(567, 171);
            this.lblMain.TabIndex = 4;
            this.lblMain.Text = resources.GetString("lblMain.Text");
            // 
            // BuyNowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(591, 346);
            this.Controls.Add(this.lblMain);
            this.Controls.Add(this.commandLink2);
            this.Controls.Add(this.commandLink1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuyNowForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Schirmfoto";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private CommandLink commandLink1;
        private CommandLink commandLink2;
        private Label lblMain;
    }
}
