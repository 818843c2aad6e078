using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace FenroRia.Tests
{
    /// <summary>
    /// Reaches frmMain's controls and handlers as the program wires them, and pumps the window's messages.
    /// The log-in, announcement and update tests need the stand-in of stubs/ answering (stubs/serve.sh).
    /// </summary>
    static class TestSupport
    {
        const BindingFlags ePrivate = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        // --------------------------------------------------------------
        public static T Get<T>(object oTarget, string sField)
        {
            return (T)oTarget.GetType().GetField(sField, ePrivate).GetValue(oTarget);
        }
        // --------------------------------------------------------------
        public static object Call(object oTarget, string sMethod, params object[] aArgs)
        {
            return oTarget.GetType().GetMethod(sMethod, ePrivate).Invoke(oTarget, aArgs);
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Pumps the window messages until bDone holds or 20 seconds pass.
        /// </summary>
        public static bool PumpUntil(Func<bool> bDone)
        {
            DateTime dEnd = DateTime.Now.AddSeconds(20);
            while (!bDone() && DateTime.Now < dEnd)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return bDone();
        }
        // --------------------------------------------------------------
        /// <summary>
        /// The settings that the program writes itself, as on a first start; DevMode as given.
        /// </summary>
        public static void ResetSettings(bool bDevMode)
        {
            Utils.SetAppSetting("DevMode", bDevMode.ToString());
            Utils.SetAppSetting("ConfigurationSaved", "False");
            Utils.SetAppSetting("Service", "0");
            Utils.SetAppSetting("WizardMode", "0");
            Utils.SetAppSetting("AC_All", string.Empty);
            Utils.SetAppSetting("PW_All", string.Empty);
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Shows the main window and waits for its announcements: the status reads "Ready." again.
        /// </summary>
        public static frmMain ShowMain()
        {
            frmMain frm = new frmMain();
            Get<Label>(frm, "lblStatus").Text = string.Empty;
            frm.Show();
            PumpUntil(() => Status(frm) == "Ready.");
            return frm;
        }
        // --------------------------------------------------------------
        public static string Status(frmMain frm)
        {
            return Get<Label>(frm, "lblStatus").Text;
        }
        // --------------------------------------------------------------
        /// <summary>
        /// Logs in by clicking btnLogin, or by Enter in the control named sTrigger, and waits for the log-in's last status.
        /// </summary>
        public static string LogIn(frmMain frm, string sAccount, string sPassword, int iGame, string sTrigger)
        {
            Get<ComboBoxImages>(frm, "ddlGame").SelectedIndex = iGame;
            Get<ComboBox>(frm, "ddlAccount").Text = sAccount;
            Get<TextBox>(frm, "txtPassword").Text = sPassword;
            Get<Label>(frm, "lblStatus").Text = string.Empty;
            Control oTrigger = Get<Control>(frm, sTrigger);
            if (oTrigger is Button)
            {
                ((Button)oTrigger).PerformClick();
            }
            else
            {
                Call(oTrigger, "OnKeyPress", new KeyPressEventArgs((char)Keys.Enter));
            }
            PumpUntil(() => Status(frm).Length > 0 && !Status(frm).StartsWith("Connecting"));
            return Status(frm);
        }
        // --------------------------------------------------------------
        public static string[] Characters(frmMain frm)
        {
            ListBox lstCharacters = Get<ListBox>(frm, "lstCharacters");
            string[] aNames = new string[lstCharacters.Items.Count];
            for (int i = 0; i < aNames.Length; i++)
            {
                aNames[i] = lstCharacters.Items[i].ToString();
            }
            return aNames;
        }
    }
}
