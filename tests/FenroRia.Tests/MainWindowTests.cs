/*
 * Exercises the main window's start-up and behaviour: the game and mode lists, the tray, dragging
 * and the buttons' pressed images. Tests construct frmMain themselves, so SetUp only resets
 * settings with DevMode off, and TearDown disposes whatever window a test left in frm. Input is
 * simulated by invoking the protected On* handlers of controls through TestSupport.Call rather
 * than by real mouse events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;

namespace FenroRia.Tests
{
    /// <summary>
    /// The start and the window: the main window with its resources and settings, the tray, dragging, the buttons' pressed images.
    /// </summary>
    [TestFixture]
    public class MainWindowTests
    {
        /// <summary>
        /// Stays null in a test that never assigns it, hence the check in TearDown.
        /// </summary>
        frmMain frm;

        [SetUp]
        public void SetUp()
        {
            TestSupport.ResetSettings(false);
        }

        [TearDown]
        public void TearDown()
        {
            if (frm != null)
            {
                frm.Dispose();
            }
            TestSupport.ResetSettings(false);
        }

        /// <summary>
        /// Item texts are trimmed so that padding around the names does not affect the comparisons.
        /// </summary>
        static string[] Games(frmMain frm)
        {
            ComboBoxImages ddlGame = TestSupport.Get<ComboBoxImages>(frm, "ddlGame");
            string[] aGames = new string[ddlGame.Items.Count];
            for (int i = 0; i < aGames.Length; i++)
            {
                aGames[i] = ddlGame.Items[i].ToString().Trim();
            }
            return aGames;
        }

        [Test]
        public void MainWindowComesUpWithItsGamesAndDevModeAddsTheOtherTwo()
        {
            // Not shown: the constructor alone fills the lists being checked.
            frm = new frmMain();
            Assert.AreEqual(new[] { "Eaxia Online", "Haelrahv" }, Games(frm));
            // The image list holds three images while only two games are listed.
            Assert.AreEqual(3, TestSupport.Get<ComboBoxImages>(frm, "ddlGame").ImageList.Images.Count);
            Assert.AreEqual(4, TestSupport.Get<ComboBoxImages>(frm, "ddlMode").Items.Count);
            frm.Dispose();

            // DevMode is read when the window is built, so a new frmMain is needed to see the two
            // extra games.
            Utils.SetAppSetting("DevMode", "True");
            frm = new frmMain();
            Assert.AreEqual(new[] { "Eaxia Online", "Haelrahv", "Haelrahv 2", "Codex of Legends" }, Games(frm));
        }

        [Test]
        public void MinimizeHidesInTheTrayAndItsDoubleClickRestores()
        {
            frm = TestSupport.ShowMain();
            NotifyIcon trayIcon = TestSupport.Get<NotifyIcon>(frm, "trayIcon");
            TestSupport.Get<Button>(frm, "btnMinimize").PerformClick();
            Assert.IsFalse(frm.Visible);
            Assert.IsTrue(trayIcon.Visible);

            // The tray's double-click is raised through its handler method, since no real click
            // reaches the icon in a test.
            TestSupport.Call(trayIcon, "OnDoubleClick", EventArgs.Empty);
            Assert.IsTrue(frm.Visible);
            Assert.IsFalse(trayIcon.Visible);
        }

        [Test]
        public void DraggingTheTitleBarOrTheWindowMovesIt()
        {
            frm = TestSupport.ShowMain();
            // The title bar picture and the form itself are each tried as a drag handle, starting
            // from wherever the window stands.
            foreach (Control oHandle in new Control[] { TestSupport.Get<PictureBox>(frm, "picTitleBar"), frm })
            {
                Point pStart = frm.Location;
                // Down at (10,10) and a move to (40,30) give a shift of (30,20), which is the
                // offset asserted below.
                TestSupport.Call(oHandle, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                TestSupport.Call(oHandle, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 30, 0));
                TestSupport.Call(oHandle, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 40, 30, 0));
                // The new location may only arrive through window messages, so they are pumped
                // until it changes.
                TestSupport.PumpUntil(() => frm.Location != pStart);
                Assert.AreEqual(new Point(pStart.X + 30, pStart.Y + 20), frm.Location);

                // With no button held the move must leave the window where it is.
                TestSupport.Call(oHandle, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 90, 90, 0));
                Assert.AreEqual(new Point(pStart.X + 30, pStart.Y + 20), frm.Location, "moves only while the button is down");
            }
        }

        [Test]
        public void ButtonsShowTheirPressedImageWhileDown()
        {
            frm = TestSupport.ShowMain();
            foreach (string sButton in new[] { "btnClose", "btnMinimize", "btnLogin", "btnFenroRia" })
            {
                Button oButton = TestSupport.Get<Button>(frm, sButton);
                // The top-left pixel serves as a fingerprint of which image is shown.
                Color cUp = ((Bitmap)oButton.BackgroundImage).GetPixel(0, 0);
                TestSupport.Call(oButton, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.AreNotEqual(cUp, ((Bitmap)oButton.BackgroundImage).GetPixel(0, 0), sButton);
                TestSupport.Call(oButton, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Assert.AreEqual(cUp, ((Bitmap)oButton.BackgroundImage).GetPixel(0, 0), sButton);
            }
        }
    }
}
