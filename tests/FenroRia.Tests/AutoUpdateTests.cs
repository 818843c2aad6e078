/*
 * Drives AutoUpdate.UpdateFiles end to end against fixed update folders, with the tests' own
 * folder acting as the program's folder, so every file the update installs or writes lands beside
 * the test assembly. Clean runs before and after each test, so no installed file or list carries
 * from one test into the next. The tests cover a partial update followed by a repeat that finds
 * nothing new, a failed download that leaves the folder untouched, the download window's failure
 * and cancel paths, and HTTP_Data with SafeDownloadFilename on raw replies.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AutoUpdateCS;
using NUnit.Framework;

namespace FenroRia.Tests
{
    /// <summary>
    /// The start-up update as Program calls it, against the update folders of the stand-in (stubs/www).
    /// The program's folder is the tests' folder here. A download window that never closes fails its test by the timeout.
    /// </summary>
    [TestFixture]
    [Timeout(60000)]
    public class AutoUpdateTests
    {
        static string InFolder(string sName)
        {
            // Resolves a name against the same base directory that UpdateFiles uses as the
            // program's folder, so the assertions look where files are installed.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sName);
        }

        [SetUp]
        [TearDown]
        public void Clean()
        {
            // UpdateFileName is a public static field that keeps its value between tests, so it is
            // reset here.
            AutoUpdate.UpdateFileName = "Update.txt";
            foreach (string sName in new[] { "Update.txt", "Installed.txt", "New.txt", "Present.txt", "Absent.txt", "Realms.dat", "Sounds.dat" })
            {
                // File.Delete does not throw when the file is absent, so this list can name files
                // that a given test never creates.
                File.Delete(InFolder(sName));
            }
        }

        [Test]
        public void OnlyTheNewFileIsDownloadedAndInstalledThenNothingIsNew()
        {
            // Seeds the last update's list so that Installed.txt;1 matches the remote list written
            // back below, leaving New.txt as the only changed name.
            File.WriteAllText(InFolder("Update.txt"), "Installed.txt;1\r\n");

            Assert.AreEqual(AutoUpdate.UpdateStatus.Pass, AutoUpdate.UpdateFiles("http://updates.example/AutoUpdateTest/", false));
            Assert.AreEqual("new file\r\n", File.ReadAllText(InFolder("New.txt")));
            // Installed.txt's version matched, so it was never downloaded.
            Assert.IsFalse(File.Exists(InFolder("Installed.txt")));
            // The remote list is saved verbatim, CRLF line ends included, so the next call
            // compares against it and finds nothing new.
            Assert.AreEqual("Installed.txt;1\r\nNew.txt;2\r\n", File.ReadAllText(InFolder("Update.txt")));

            Assert.AreEqual(AutoUpdate.UpdateStatus.NothingNew, AutoUpdate.UpdateFiles("http://updates.example/AutoUpdateTest/", false));
        }

        [Test]
        public void AFileTheServerLacksFailsTheUpdateAndInstallsNoneOfTheFiles()
        {
            Assert.AreEqual(AutoUpdate.UpdateStatus.Fail, AutoUpdate.UpdateFiles("http://updates.example/AutoUpdateTestMissing/", false));
            // Even the file the server does have is not installed, because the install loop runs
            // only after the download window reports OK.
            Assert.IsFalse(File.Exists(InFolder("Present.txt")));
            Assert.IsFalse(File.Exists(InFolder("Absent.txt")));
            // No list is written, so a later run still sees every file as new.
            Assert.IsFalse(File.Exists(InFolder("Update.txt")));
        }

        [Test]
        public void AFileThatCannotBeSavedFailsTheDownloadWindow()
        {
            using (ProgressDownloader frmDownloader = new ProgressDownloader())
            {
                frmDownloader.FilesToDownload.Add("http://updates.example/AutoUpdateTest/New.txt");
                // A save path to a folder that does not exist makes the window close with Retry,
                // and UpdateFiles treats any result but OK as a failure.
                frmDownloader.PathToSaveTo = InFolder("NoSuchFolder");
                Assert.AreEqual(DialogResult.Retry, frmDownloader.ShowDialog());
            }
        }

        [Test]
        public void PauseThenCancelInTheDownloadWindowInstallsNothing()
        {
            string sPausedTitle = null;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop that ShowDialog runs while UpdateFiles waits.
            Timer tClick = new Timer();
            tClick.Interval = 300;
            tClick.Tick += delegate
            {
                foreach (Form frm in Application.OpenForms)
                {
                    if (!(frm is ProgressDownloader))
                    {
                        continue;
                    }
                    // On the first tick with the window open, pause and record the title and the
                    // pause button's caption as they read while paused.
                    if (sPausedTitle == null)
                    {
                        TestSupport.Get<Button>(frm, "btnPause").PerformClick();
                        sPausedTitle = frm.Text + " / " + TestSupport.Get<Button>(frm, "btnPause").Text;
                    }
                    else
                    {
                        tClick.Stop();
                        TestSupport.Get<Button>(frm, "btnCancel").PerformClick();
                    }
                    return;
                }
            };
            tClick.Start();

            // Cancel makes the window return a result other than OK, so UpdateFiles fails and its
            // finally removes the temporary folder.
            Assert.AreEqual(AutoUpdate.UpdateStatus.Fail, AutoUpdate.UpdateFiles("http://updates.example/AutoUpdate/", false));
            tClick.Dispose();
            Assert.AreEqual("FenroRia! - Auto-Update - Paused / &Resume", sPausedTitle);
            Assert.IsFalse(File.Exists(InFolder("Realms.dat")));
            Assert.IsFalse(File.Exists(InFolder("Update.txt")));
        }

        [Test]
        public void HttpRepliesAreReadWithEitherLineEnd()
        {
            // CRLF reply: the blank line is found as \n followed by \r\n, so HeadersEnd points at
            // the first of the four body bytes.
            byte[] aReply = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 4\r\nServer: x\r\n\r\nbody");
            // The query is cut off before the last path segment is taken, and the %20 is decoded
            // only by SafeDownloadFilename.
            HTTP_Data aData = new HTTP_Data(aReply, "http://updates.example/AutoUpdate/Realms%20Map.dat?v=2");
            Assert.AreEqual(200, aData.BasicResponse);
            Assert.AreEqual(4, aData.ContentLength);
            Assert.AreEqual(aReply.Length - 4, aData.HeadersEnd);
            Assert.AreEqual("Realms Map.dat", AutoUpdate_Utils.SafeDownloadFilename(aData.FileName));

            // LF-only reply with a lower-case header name, which still matches because header
            // names are lowered. The quoted Content-Disposition file name takes precedence over
            // the URL, and its ':' becomes '_'.
            aReply = Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\ncontent-length: 2\nContent-Disposition: attachment; filename=\"a:b.txt\"\n\nno");
            aData = new HTTP_Data(aReply);
            Assert.AreEqual(404, aData.BasicResponse);
            Assert.AreEqual(2, aData.ContentLength);
            Assert.AreEqual(aReply.Length - 2, aData.HeadersEnd);
            Assert.AreEqual("a_b.txt", AutoUpdate_Utils.SafeDownloadFilename(aData.FileName));
        }
    }
}
