/*
 * Drives the main window through TestSupport's reflection helpers, covering announcements, log-in
 * outcomes and the launch file. Each test gets a freshly shown window whose announcements have
 * finished loading, with DevMode on, and TearDown disposes it and turns DevMode off again. Log-ins
 * set the game, account and password and then trigger either a button or Enter in a named control.
 * Launches call the form's private DoFenroRia handler and read back the FenroRia.sal file it
 * leaves in the application folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace FenroRia.Tests
{
    /// <summary>
    /// Announcements, log-in to each game and launch, against the stand-in of stubs/.
    /// </summary>
    [TestFixture]
    public class LoginTests
    {
        frmMain frm;

        [SetUp]
        public void SetUp()
        {
            // DevMode on makes game index 3, Codex of Legends, selectable in
            // OtherGamesListTheirCharactersAndLaunchWithTheWizardKey.
            TestSupport.ResetSettings(true);
            frm = TestSupport.ShowMain();
        }

        [TearDown]
        public void TearDown()
        {
            frm.Dispose();
            TestSupport.ResetSettings(false);
        }

        /// <summary>
        /// Launches as the FenroRia button does, on this thread: the shell hand-off after the file throws under Mono.
        /// </summary>
        string Launch(int iCharacter, int iMode)
        {
            // Deleting first means the read at the end only sees a file written by this launch; a
            // missing file here is not an error for File.Delete.
            File.Delete(Path.Combine(Utils.AppFolder, "FenroRia.sal"));
            TestSupport.Get<ListBox>(frm, "lstCharacters").SelectedIndex = iCharacter;
            TestSupport.Get<ComboBoxImages>(frm, "ddlMode").SelectedIndex = iMode;
            // MethodInfo.Invoke wraps any exception from the handler in TargetInvocationException,
            // and swallowing it keeps a file that was written before the throw readable.
            try
            {
                TestSupport.Call(frm, "DoFenroRia");
            }
            catch (TargetInvocationException)
            {
            }
            // If the handler never wrote the file, this throws and the test fails.
            return File.ReadAllText(Path.Combine(Utils.AppFolder, "FenroRia.sal"));
        }

        [Test]
        public void AnnouncementsShowWithTheirColours()
        {
            TextBox txtAnnouncements = TestSupport.Get<TextBox>(frm, "txtAnnouncements");
            Assert.AreEqual("Ready.", TestSupport.Status(frm));
            Assert.AreEqual("Welcome to the stand-in game network.\r\nAll realms are open.", txtAnnouncements.Text);
            Assert.AreEqual(Color.FromArgb(0, 0, 128), txtAnnouncements.ForeColor);
            Assert.AreEqual(Color.FromArgb(255, 255, 224), txtAnnouncements.BackColor);
        }

        [Test]
        public void AnAnnouncementReplyWithoutItsColoursGivesTheOfflineStatus()
        {
            // The announcement server's requests go through a proxy that answers with an error page.
            TcpListener oErrorPage = HelperTests.Listen("HTTP/1.0 200 OK\r\nContent-Length: 13\r\n\r\nService Error");
            // The default proxy is process-wide, so it is restored in finally for the tests that
            // follow.
            IWebProxy oProxy = WebRequest.DefaultWebProxy;
            // The proxy URI points at the listener's own port, taken from its LocalEndpoint.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)oErrorPage.LocalEndpoint).Port + "/");
            try
            {
                TestSupport.Call(frm, "GetAnnouncements");
            }
            finally
            {
                WebRequest.DefaultWebProxy = oProxy;
                oErrorPage.Stop();
            }
            // The status is checked straight after the call returns, without pumping messages.
            Assert.AreEqual("The announcement server is temporarily offline.", TestSupport.Status(frm));
        }

        [Test]
        public void LogInToEaxiaListsTheCharactersAndLaunchWritesTheSal()
        {
            Assert.AreEqual("Ready.", TestSupport.LogIn(frm, "TESTER", "secret", 0, "btnLogin"));
            // The create line is always listed after the existing characters.
            Assert.AreEqual(new[] { "Aldric Stormwind", "Brenna Ashvale", "* Create a new character" }, TestSupport.Characters(frm));

            // Index 1 picks Brenna Ashvale, and the key checked below carries only her first name.
            string sSAL = Launch(1, 1);
            StringAssert.Contains("GAMECODE=DR\r\n", sSAL);
            StringAssert.Contains("GAMEHOST=eaxia.gamenet.example\r\nGAMEPORT=4900\r\n", sSAL);
            StringAssert.Contains("KEY=TESTER|secret|Brenna\r\n", sSAL);
        }

        [Test]
        public void LogInFailuresGiveTheirMessages()
        {
            // Each failure uses a different Enter trigger, so the Enter handling of ddlAccount,
            // ddlGame and ddlMode is tested along the way.
            Assert.AreEqual("The account 'NOBODY' doesn't exist.", TestSupport.LogIn(frm, "NOBODY", "secret", 0, "ddlAccount"));
            Assert.AreEqual("Wrong password for account 'TESTER'.", TestSupport.LogIn(frm, "TESTER", "wrong#1", 0, "ddlGame"));
            Assert.AreEqual("There seems to be a problem with your account.", TestSupport.LogIn(frm, "BROKEN", "secret", 0, "ddlMode"));
        }

        [Test]
        public void OtherGamesListTheirCharactersAndLaunchWithTheWizardKey()
        {
            // Haelrahv: every slot used, so no line to create a character.
            Assert.AreEqual("Ready.", TestSupport.LogIn(frm, "TESTER", "secret", 1, "chkSaveInfo"));
            Assert.AreEqual(new[] { "Corin Vale" }, TestSupport.Characters(frm));
            // For this game the key gets the WIZLOGIN prefix and the full character name, "Corin
            // Vale".
            StringAssert.Contains("KEY=WIZLOGIN TESTER|secret|Corin Vale\r\n", Launch(0, 0));

            // Codex of Legends (DevMode), on its own server.
            Assert.AreEqual("Ready.", TestSupport.LogIn(frm, "TESTER", "secret", 3, "txtPassword"));
            Assert.AreEqual(new[] { "Dara Quill", "* Create a new character" }, TestSupport.Characters(frm));
            // Index 1 is the create line, so the key ends in NEW, and mode 3 is the last of
            // ddlMode's four items, which selects the Wizard front end.
            string sSAL = Launch(1, 3);
            StringAssert.Contains("GAMECODE=HX\r\nFULLGAMENAME=Wizard Front End\r\nGAMEFILE=WIZARD.EXE\r\nGAMEHOST=codex.realmthree.example\r\nGAMEPORT=4902\r\n", sSAL);
            StringAssert.Contains("KEY=WIZLOGIN TESTER|secret|NEW\r\n", sSAL);
        }
    }
}
