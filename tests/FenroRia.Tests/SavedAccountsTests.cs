/*
 * Checks that saved accounts survive a close and a new start, using two frmMain instances in one
 * test. The first window logs in twice with chkSaveInfo checked and is closed by its close button,
 * which saves the settings. The second reads them back on start, lists the accounts, restores game
 * and mode and logs the last account in. SetUp and TearDown clear the saved account lists.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;

namespace FenroRia.Tests
{
    /// <summary>
    /// Saved accounts, kept in the program's settings by SaveSettings and read back by LoadSettings.
    /// </summary>
    [TestFixture]
    public class SavedAccountsTests
    {
        [SetUp]
        public void SetUp()
        {
            TestSupport.ResetSettings(false);
        }

        [TearDown]
        public void TearDown()
        {
            TestSupport.ResetSettings(false);
        }

        [Test]
        public void SavedAccountsComeBackAndTheLastLogsInByItself()
        {
            frmMain frm = TestSupport.ShowMain();
            // Checked before logging in, so that both accounts are kept.
            TestSupport.Get<CheckBox>(frm, "chkSaveInfo").Checked = true;
            TestSupport.LogIn(frm, "ALPHA", "alpha-pw", 0, "btnLogin");
            TestSupport.LogIn(frm, "TESTER", "secret", 1, "btnLogin");
            TestSupport.Get<ComboBoxImages>(frm, "ddlMode").SelectedIndex = 2;
            // The close button must dispose the form and write the settings read just below.
            TestSupport.Get<Button>(frm, "btnClose").PerformClick();
            Assert.IsTrue(frm.IsDisposed);

            Assert.AreEqual("TESTER", Utils.GetAppSetting("AC"));
            // The account names are joined with "|", with a trailing separator after the last one.
            Assert.AreEqual("ALPHA|TESTER|", Utils.GetAppSetting("AC_All"));
            StringAssert.DoesNotContain("secret", Utils.GetAppSetting("PW") + Utils.GetAppSetting("PW_All"));
            StringAssert.DoesNotContain("alpha-pw", Utils.GetAppSetting("PW_All"));

            // The next start: the accounts listed, the game and mode picked, and the last account logged in after the announcements.
            frm = new frmMain();
            Label lblStatus = TestSupport.Get<Label>(frm, "lblStatus");
            // The status is cleared before Show, as in ShowMain, so that a stale value is not
            // mistaken for the new start's status.
            lblStatus.Text = string.Empty;
            frm.Show();
            // Characters appearing mark that the automatic log-in of TESTER has finished.
            TestSupport.PumpUntil(() => TestSupport.Characters(frm).Length > 0);
            Assert.AreEqual(new[] { "Corin Vale" }, TestSupport.Characters(frm));
            Assert.AreEqual(1, TestSupport.Get<ComboBoxImages>(frm, "ddlGame").SelectedIndex);
            Assert.AreEqual(2, TestSupport.Get<ComboBoxImages>(frm, "ddlMode").SelectedIndex);

            ComboBox ddlAccount = TestSupport.Get<ComboBox>(frm, "ddlAccount");
            Assert.AreEqual(2, ddlAccount.Items.Count);
            // Index 0 is ALPHA, and selecting it fills in its saved password.
            ddlAccount.SelectedIndex = 0;
            Assert.AreEqual("alpha-pw", TestSupport.Get<TextBox>(frm, "txtPassword").Text);

            // "-" deletes the picked account; closing saves the rest.
            TestSupport.Get<Button>(frm, "btnDeleteAccount").PerformClick();
            // Closing the form saves the accounts left after the deletion.
            frm.Close();
            Assert.AreEqual(new[] { "TESTER" }, Utils.SubStrings(Utils.GetAppSetting("AC_All"), "|"));
        }
    }
}
