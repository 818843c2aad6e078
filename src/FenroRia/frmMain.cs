/*
 * Runs a borderless launcher window that logs an account into one of several game servers over
 * HTTP, lists that account's characters, and writes a settings file that the shell opens to start
 * the game client. Account, password, game and mode choices are saved and reloaded through Utils
 * app settings, with passwords passed through PSEncryption. Network work runs on background
 * threads, which read and write controls only through the Invoke-based accessors in the
 * thread-safe section. Login must run before launch: it fills sGameHost, sGamePort and the
 * character list, which DoFenroRia then reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Threading;
using System.Diagnostics;
using System.IO;

using FenroRia.Properties;

namespace FenroRia
{
    public partial class frmMain : Form
    {
        // *****************************************************************
        // *************************** ENUMERATIONS ************************
        // *****************************************************************
        enum EO_AccountStatus
        {
            /// <summary>
            /// Integer status codes as returned by the status request of the login routine for game
            /// code 0; the reply is cast straight to this type, and only Banned, Inactive,
            /// Locked_Out and Trial__Ended stop the login.
            /// </summary>
            Inactive = 0,
            Active = 1,
            Free = 2,
            GameAssistant = 3,
            GameMaster = 4,
            GameDirector = 5,
            Locked_Out = 6,
            Banned = 7,
            Trial__Not_Yet_Started = 8,
            Trial__Midst = 9,
            Trial__Ended = 10,
            /// <summary>
            /// The codes jump from 10 to 20, 30 and 40; a reply number that matches no member still
            /// casts without error, and because it matches no case of the switch the login simply
            /// goes on.
            /// </summary>
            Free__Commoner = 20,
            Paid__Adventurer = 21,
            Paid__Champion = 22,
            Paid__Sponsor = 23,
            Paid__Sponsor_Elite = 24,
            Free__Basic = 30,
            Free__Extended = 31,
            Free__Ex_Staff = 32,
            Free__No_Restriction = 33,
            Active__No_Subscription = 40
        }

        enum EO_Old_AccountStatus
        {
            /// <summary>
            /// Holds the same numbers as EO_AccountStatus member for member; only the name given to
            /// 20 differs.
            /// </summary>
            Inactive = 0,
            Active = 1,
            Free = 2,
            GameAssistant = 3,
            GameMaster = 4,
            GameDirector = 5,
            Locked_Out = 6,
            Banned = 7,
            Trial__Not_Yet_Started = 8,
            Trial__Midst = 9,
            Trial__Ended = 10,
            Paid__Commoner = 20,
            Paid__Adventurer = 21,
            Paid__Champion = 22,
            Paid__Sponsor = 23,
            Paid__Sponsor_Elite = 24,
            Free__Basic = 30,
            Free__Extended = 31,
            Free__Ex_Staff = 32,
            Free__No_Restriction = 33,
            Active__No_Subscription = 40
        }

        enum HR_AccountStatus
        {
            /// <summary>
            /// Smaller status set cast from the status reply in DoLogin_Haelrahv and
            /// DoLogin_Haelrahv2; there is no member for 3 or 5, and those values also fall through
            /// the switch and let the login continue.
            /// </summary>
            Inactive = 0,
            Active = 1,
            Free_Old = 2,
            Counselor = 4,
            Locked_Out = 6,
            Banned = 7,
            Trial__Not_Yet_Started = 8,
            Trial__Midst = 9,
            Trial__Ended = 10,
            Paid = 20,
            Free = 30
        }

        enum CL_AccountStatus
        {
            /// <summary>
            /// Same names and numbers as HR_AccountStatus; this type is cast from the status reply
            /// in DoLogin_CodexOfLegends.
            /// </summary>
            Inactive = 0,
            Active = 1,
            Free_Old = 2,
            Counselor = 4,
            Locked_Out = 6,
            Banned = 7,
            Trial__Not_Yet_Started = 8,
            Trial__Midst = 9,
            Trial__Ended = 10,
            Paid = 20,
            Free = 30
        }

        // *****************************************************************
        // ***************************** OBJECTS ***************************
        // *****************************************************************
        internal class GameAccount
        {
            // --------------------------------------------------------------
            public GameAccount( string sAcc, string sPass )
            {
                // Stores both strings untouched; trimming and upper-casing happen on every read
                // through the properties, so the stored text keeps whatever spacing the user
                // typed.
                _AC = sAcc;
                _PW = sPass;
            }
            // --------------------------------------------------------------
            public override string ToString()
            { return Account; }
            // --------------------------------------------------------------
            public string Account
            {
                // Returns the trimmed, upper-cased name, so " bob " reads as "BOB"; every
                // duplicate check in this form compares against this form of the name, which makes
                // account matching case-insensitive.
                get { return _AC.Trim().ToUpper(); }
            }
            // --------------------------------------------------------------
            public string Password
            {
                // Trims the password but keeps its case; SaveSettings encrypts this trimmed value
                // for every entry except the one currently being edited.
                get { return _PW.Trim(); }
            }
            // --------------------------------------------------------------
            private string _AC = string.Empty;
            private string _PW = string.Empty;
        }

        /// <summary>
        /// Wraps one raw line of the character-list reply and parses its pipe-separated fields anew
        /// on every property read; ToString returns FullName, so that is what the list box shows.
        /// </summary>
        internal class CharacterListBoxItem
        {
            // --------------------------------------------------------------
            /// <summary>
            /// 1. New char or login ID
            /// 2. Character ID
            /// 3. Full name of character
            /// 4. Short name of character
            /// 5. Class of character (OPTIONAL)
            /// </summary>
            public CharacterListBoxItem( string sData_in )
            { sData = sData_in; }
            // --------------------------------------------------------------
            public override string ToString()
            { return FullName; }
            // --------------------------------------------------------------
            public string ID
            {
                get
                {
                    // Field 1 is the character ID; field 0 is never read by any property here, and
                    // the "create new character" entry sets this field to "0", which DoFenroRia
                    // checks for.
                    try { return Utils.SubStrings(sData, "|")[1]; }
                    catch { }
                    // Any exception from splitting or indexing, such as a line with too few
                    // separators, lands here and the field reads as empty.
                    return string.Empty;
                }
            }
            // --------------------------------------------------------------
            public string FullName
            {
                get
                {
                    // Field 2, the full name, is both the list box text and the name sent in the
                    // launch key for the games that use the login prefix.
                    try { return Utils.SubStrings(sData, "|")[2]; }
                    catch { }
                    return string.Empty;
                }
            }
            // --------------------------------------------------------------
            public string ShortName
            {
                get
                {
                    // Field 3, the short name, is the name sent in the launch key for the game
                    // coded 0; the "create new" entry puts "NEW" here.
                    try { return Utils.SubStrings(sData, "|")[3]; }
                    catch { }
                    return string.Empty;
                }
            }
            // --------------------------------------------------------------
            public string Class
            {
                get
                {
                    // Field 4 is optional; a line with only four fields makes indexing throw and
                    // this property returns empty.
                    try { return Utils.SubStrings(sData, "|")[4]; }
                    catch { }
                    return string.Empty;
                }
            }
            // --------------------------------------------------------------
            private string sData = string.Empty;
        }


        // *****************************************************************
        // **************************** THREAD SAFE ************************
        // *****************************************************************
        string sGameHost = string.Empty;
        /// <summary>
        /// Together with sGameHost this is written by the login routines once the hostname and port
        /// requests succeed and is read by DoFenroRia; both stay empty until a login gets that far.
        /// </summary>
        string sGamePort = string.Empty;

        /// <summary>
        /// Shared lock for every accessor below; each one takes it only after any Invoke has moved
        /// the call onto the UI thread.
        /// </summary>
        object locker = new object();

        /// <summary>
        /// Reads the hidden txtAccount box, not the visible combo; SaveSettings copies the combo
        /// text into it, which is why each path that starts DoLogin calls SaveSettings first.
        /// </summary>
        string Account
        {
            get { return GetAccount(); }
        }
        string Password
        {
            get { return GetPassword(); }
        }
        /// <summary>
        /// Delegate shape used to re-enter the no-argument string getters through Control.Invoke.
        /// </summary>
        private delegate string Delegate__String_Void();
        /// <summary>
        /// When called from a worker thread, Invoke runs this same method on the UI thread and
        /// blocks until it returns; on that second call InvokeRequired is false and the text is
        /// read under the lock and handed back through Invoke's return value.
        /// </summary>
        private string GetAccount()
        {
            if (txtAccount.InvokeRequired)
            {
                Delegate__String_Void d = GetAccount;
                return (string)this.Invoke(d, new object[] { });
            }
            lock (locker)
            { return txtAccount.Text; }
        }
        /// <summary>
        /// Same marshal-then-read pattern as GetAccount, applied to the password box.
        /// </summary>
        private string GetPassword()
        {
            if (txtPassword.InvokeRequired)
            {
                Delegate__String_Void d = GetPassword;
                return (string)this.Invoke(d, new object[] { });
            }
            lock (locker)
            { return txtPassword.Text; }
        }

        // --------------------------------------------------------------

        string Game
        {
            get
            {
                // Items are added with a leading space for spacing beside their icons, so the text
                // is trimmed before matching; each of the four known titles maps to a code string
                // "0" to "3".
                switch (GetGame().Trim())
                {
                    case "Eaxia Online":
                        return "0";

                    case "Haelrahv":
                        return "1";

                    case "Haelrahv 2":
                        return "2";

                    case "Codex of Legends":
                        return "3";
                }
                // Text that matches no case comes back trimmed as is; GameName then returns empty
                // and DoLogin dispatches to no routine.
                return GetGame().Trim();
            }
        }
        string GameName
        {
            get
            {
                // Maps the code from Game back to a trimmed title; DoLogin and DoFenroRia branch
                // on this value, so the two switches must list the same titles and codes.
                switch (Game)
                {
                    case "0":
                        return "Eaxia Online";
                    
                    case "1":
                        return "Haelrahv";

                    case "2":
                        return "Haelrahv 2";

                    case "3":
                        return "Codex of Legends";
                }
                // Any code outside "0" to "3" yields an empty name.
                return string.Empty;
            }
        }
        /// <summary>
        /// Reads the selected item's text on the UI thread; with nothing selected SelectedItem is
        /// null and the ToString call throws, which the constructor avoids by always selecting
        /// index 0.
        /// </summary>
        private string GetGame()
        {
            if (ddlGame.InvokeRequired)
            {
                Delegate__String_Void d = GetGame;
                return (string)this.Invoke(d, new object[] { });
            }
            // The item's ToString supplies the display text, including its leading space.
            lock (locker)
            { return ddlGame.SelectedItem.ToString(); }
        }

        // --------------------------------------------------------------

        string Mode
        {
            get
            { return GetMode(); }
        }
        /// <summary>
        /// Returns the selected index as text, so the first mode is "0" and no selection gives
        /// "-1"; DoFenroRia compares this against "1", "2" and "3".
        /// </summary>
        private string GetMode()
        {
            if (ddlMode.InvokeRequired)
            {
                Delegate__String_Void d = GetMode;
                return (string)this.Invoke(d, new object[] { });
            }
            lock (locker)
            { return ddlMode.SelectedIndex.ToString(); }
        }

        // --------------------------------------------------------------

        string StatusMessage
        {
            // Both the getter and the setter go through the marshalling methods, so worker threads
            // can read and update the status label directly through this property.
            get
            { return GetStatusMessage(); }
            set
            { SetStatusMessage(value); }
        }
        private string GetStatusMessage()
        {
            if (lblStatus.InvokeRequired)
            {
                Delegate__String_Void d = GetStatusMessage;
                return (string)this.Invoke(d, new object[] { });
            }
            lock (locker)
            { return lblStatus.Text; }
        }
        /// <summary>
        /// Delegate shape for re-entering single-string setters through Invoke.
        /// </summary>
        private delegate void Delegate__Void_String(string String1);
        /// <summary>
        /// After Invoke runs this method on the UI thread the worker returns at once, so the label
        /// is written only by that second, UI-thread call.
        /// </summary>
        private void SetStatusMessage( string sNewMessage )
        {
            if (lblStatus.InvokeRequired)
            {
                Delegate__Void_String d = SetStatusMessage;
                this.Invoke(d, new object[] { sNewMessage });
                return;
            }
            lock (locker)
            { lblStatus.Text = sNewMessage; }
        }

        // --------------------------------------------------------------

        private delegate void Delegate__Void_Void();
        /// <summary>
        /// Empties the character list on the UI thread; the login routines call it only after all
        /// their requests succeed, so an earlier failure leaves the previous account's list on
        /// screen.
        /// </summary>
        private void LBReset()
        {
            if (lstCharacters.InvokeRequired)
            {
                Delegate__Void_Void d = LBReset;
                this.Invoke(d, new object[] { });
                return;
            }
            lock (locker)
            { lstCharacters.Items.Clear(); }
        }
        /// <summary>
        /// Each raw reply line becomes one CharacterListBoxItem; no field is parsed here, so
        /// malformed lines are still added and just show an empty name.
        /// </summary>
        private void LBAdd( string sCharacterInfo )
        {
            if (lstCharacters.InvokeRequired)
            {
                Delegate__Void_String d = LBAdd;
                this.Invoke(d, new object[] { sCharacterInfo });
                return;
            }
            lock (locker)
            { lstCharacters.Items.Add(new CharacterListBoxItem(sCharacterInfo)); }
        }
        private delegate CharacterListBoxItem Delegate__CharacterListBoxItem_Void();
        /// <summary>
        /// Returns the selected list entry cast back to its wrapper type, or null when nothing is
        /// selected.
        /// </summary>
        private CharacterListBoxItem GetCurrentCharacterSelected()
        {
            if (lstCharacters.InvokeRequired)
            {
                Delegate__CharacterListBoxItem_Void d = GetCurrentCharacterSelected;
                return (CharacterListBoxItem)this.Invoke(d, new object[] { });
            }
            lock (locker)
            { return (CharacterListBoxItem)lstCharacters.SelectedItem; }
        }
        /// <summary>
        /// Every read marshals separately to the UI thread, so two reads in one method can see
        /// different selections if the user clicks in between.
        /// </summary>
        CharacterListBoxItem CurrentCharacterSelected
        {
            get
            { return GetCurrentCharacterSelected(); }
        }
        private delegate void Delegate__Void_String_Color_Color( string String1, Color Color1, Color Color2 );
        /// <summary>
        /// Text and both colours are set in one UI-thread call under the lock, so they change
        /// together.
        /// </summary>
        private void SetAnnouncements( string sText, Color cFore, Color cBack )
        {
            if (txtAnnouncements.InvokeRequired)
            {
                Delegate__Void_String_Color_Color d = SetAnnouncements;
                this.Invoke(d, new object[] { sText, cFore, cBack });
                return;
            }
            lock (locker)
            {
                txtAnnouncements.Text = sText;
                txtAnnouncements.ForeColor = cFore;
                txtAnnouncements.BackColor = cBack;
            }
        }

        // *****************************************************************
        // ************************** THREAD UNSAFE ************************
        // *****************************************************************
        private void GetAnnouncements()
        {
            // --------------------------------------------------------------
            StatusMessage = "Connecting to gamenet.example for announcements...";
            // Runs on the background thread started in frmMain_Shown and makes three blocking
            // requests in order: foreground colour, background colour, then text; the first
            // failure sets a status message and returns, leaving the previous text and colours.
            string sResult = Utils.PageFetch("http://www.gamenet.example/c/index.php?req=annouforecolor");
            // An exact reply of "[timeout]" is treated as a timeout; a reply starting with
            // "[exception: " is treated as the server being unreachable.
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the announcement server!";
                return;                
            }
            else if (sResult.StartsWith("[exception: ") || Utils.SubStrings(sResult, "|").Length < 3)
            {
                // Also reached when the colour reply has fewer than three pipe-separated parts.
                StatusMessage = "The announcement server is temporarily offline.";
                return;
            }
            // The reply is read as "R|G|B", so "0|0|128" gives FromArgb(0, 0, 128); parts after
            // the third are ignored, and Color.FromArgb throws ArgumentException for any component
            // outside 0 to 255.
            Color cFore = Color.FromArgb(Utils.CInt(Utils.SubStrings(sResult, "|")[0]),
                                         Utils.CInt(Utils.SubStrings(sResult, "|")[1]),
                                         Utils.CInt(Utils.SubStrings(sResult, "|")[2]));
            // --------------------------------------------------------------
            sResult = Utils.PageFetch("http://www.gamenet.example/c/index.php?req=annoubackcolor");
            // The background colour reply uses the same three-part format and checks as the
            // foreground one.
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the announcement server!";
                return;
            }
            else if (sResult.StartsWith("[exception: ") || Utils.SubStrings(sResult, "|").Length < 3)
            {
                StatusMessage = "The announcement server is temporarily offline.";
                return;
            }
            Color cBack = Color.FromArgb(Utils.CInt(Utils.SubStrings(sResult, "|")[0]),
                                         Utils.CInt(Utils.SubStrings(sResult, "|")[1]),
                                         Utils.CInt(Utils.SubStrings(sResult, "|")[2]));
            // --------------------------------------------------------------
            sResult = Utils.PageFetch("http://www.gamenet.example/c/index.php?req=announcements");
            // The announcement text is free-form, so only timeout and exception replies are
            // rejected here and no part count is checked.
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the announcement server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The announcement server is temporarily offline.";
                return;
            }
            // Applied only once all three replies are good, so a later failure never leaves new
            // text showing with old colours.
            SetAnnouncements(sResult, cFore, cBack);
            StatusMessage = "Ready.";
            // --------------------------------------------------------------
            // Auto-login, if account gets read:
            if (chkSaveInfo.Checked)
            {
                // Auto-login runs only when the save box is checked and all three announcement
                // requests succeeded, because any earlier failure returned above; DoLogin itself
                // returns at once if no account is set.
                Thread t = new Thread(new ThreadStart(DoLogin));
                t.IsBackground = true;
                t.Start();
            }
        }
        // --------------------------------------------------------------
        private void DoLogin()
        {
            // The empty catch ends the attempt silently on any exception, for example a slot reply
            // without "/" that makes indexing fail; the status label then keeps its last message.
            try
            {
                // A blank account stops the attempt before any network request is made.
                if (Account == string.Empty) return;
                // --------------------------------------------------------------
                if (GameName == "Eaxia Online") DoLogin_Eaxia();
                else if (GameName == "Haelrahv") DoLogin_Haelrahv();
                else if (GameName == "Haelrahv 2") DoLogin_Haelrahv2();
                else if (GameName == "Codex of Legends") DoLogin_CodexOfLegends();
            }
            catch { }
        }
        // --------------------------------------------------------------
        private void DoLogin_Eaxia()
        {
            // --------------------------------------------------------------
            StatusMessage = "Connecting to " + GameName + "...";
            // Login follows five blocking requests in order: status, hostname, port, slot counts,
            // character list; account and password are trimmed and escaped with
            // Uri.EscapeDataString before going into the query string.
            string sResult = Utils.PageFetch("http://www.gamenet.example/c/faster.php?req=status&ac=" +
                                             Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=0");

            // Account VALIDATION/ACTIVITY
            if (sResult == "[timeout]")
            {
                // Each request checks the same two sentinel replies; the first failure sets a
                // status message and abandons the whole login.
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------
            if (sResult == "NO ACCOUNT")
            {
                // The server answers "NO ACCOUNT" or "AUTH FAILURE" as exact strings; any other
                // reply is taken as a numeric status code.
                StatusMessage = "The account '" + Account + "' doesn't exist.";
                return;
            }
            else if (sResult == "AUTH FAILURE")
            {
                StatusMessage = "Wrong password for account '" + Account + "'.";
                return;
            }
            else
            {
                // The reply is converted with Utils.CInt and cast to the status type; only the
                // four cases below stop the login, and every other value, listed in the enum or
                // not, falls through to the hostname request.
                EO_AccountStatus eStatus = (EO_AccountStatus)Utils.CInt(sResult);
                switch (eStatus)
                {
                    case EO_AccountStatus.Banned:
                        // The message box is shown from this worker thread and blocks the login
                        // until the user dismisses it; the status label is set only afterwards.
                        MessageBox.Show("Your account is permanently banned.\r\n\r\nYou are not welcome to play any of our games.\r\n\r\nIf you feel this to be in error, please contact us at:  support@gamenet.example", "Account Banned", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is banned.  You are not welcome to play here.";
                        return;

                    case EO_AccountStatus.Inactive:
                        MessageBox.Show("Your account is expired.\r\n\r\nYour account subscription has has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Account Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your account is expired.  You will need to renew it to continue playing.";
                        return;

                    case EO_AccountStatus.Locked_Out:
                        MessageBox.Show("Your account is temporary suspended.\r\n\r\nYour account is currently restricted to prohibit gameplay at this time.\r\n\r\nIf you have any questions or feel this to be in error, contact us at:  lockout@gamenet.example", "Account suspended", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is suspended.  Contact support for details.";
                        return;

                    case EO_AccountStatus.Trial__Ended:
                        MessageBox.Show("Your account has expired.\r\n\r\nYour trial period to this game has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Trial Period Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your free trial period has expired.  You will need to activate or renew your account at our website to continue playing.";
                        return;
                }
            }
            // --------------------------------------------------------------
            
            // Get hostname:
            sResult = Utils.PageFetch("http://www.gamenet.example/c/faster.php?req=hostname&g=0");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // The host is stored before the port is requested, so if the port request then fails
            // sGameHost holds the new value while sGamePort keeps the old one.
            sGameHost = sResult;

            // Get port:
            sResult = Utils.PageFetch("http://www.gamenet.example/c/faster.php?req=port&g=0");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // The port text is kept exactly as received and written straight into the launch file.
            sGamePort = sResult;

            // Get slots:
            StatusMessage = "Connecting to gamenet.example to obtain character slot information...";
            // The slot reply is read as "used/max".
            sResult = Utils.PageFetch("http://www.gamenet.example/c/faster.php?req=qua&ac=" +
                                      Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=0");

            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }

            // For a reply of "3/5", iCharSlots is 3 and iCharMax is 5; 5 - 3 = 2 is above zero, so
            // the "create new" entry is added below.
            string[] sResults = Utils.SubStrings(sResult, "/");
            int iCharSlots = Utils.CInt(sResults[0]);
            int iCharMax = Utils.CInt(sResults[1]);

            // A maximum of zero ends the login before the character list is fetched, so the list
            // box keeps whatever it showed before.
            if (iCharMax == 0)
            {
                StatusMessage = "There seems to be a problem with your account.";
                return;
            }

            // Obtain characters list:
            sResult = Utils.PageFetch("http://www.gamenet.example/c/faster.php?req=char&ac=" +
		                              Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=0");

            // Only this last request still stands between the worker and clearing the old
            // character list.
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------

            LBReset();
            
            // Each CRLF-separated line becomes one list entry; an exception stops adding the
            // remaining lines but keeps those already added, and the "create new" step below still
            // runs.
            try
            {
                // Populate character server:
                foreach (string sLine in Utils.SubStrings(sResult, "\r\n"))
                    { LBAdd(sLine); }
            }
            catch { }

            // Get remaining character slots:
            if ((iCharMax - iCharSlots) > 0)
            { LBAdd("0|0|* Create a new character|NEW|new"); }

            // Reaching here leaves sGameHost, sGamePort and the list ready for DoFenroRia.
            StatusMessage = "Ready.";
            return;
        }
        // --------------------------------------------------------------
        private void DoLogin_Haelrahv()
        {
            // --------------------------------------------------------------
            StatusMessage = "Connecting to " + GameName + "...";
            // Same five-step sequence as DoLogin_Eaxia, sent to a different server with game
            // parameter 1, and the status reply is cast to HR_AccountStatus.
            string sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=status&ac=" +
                                             Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=1");

            // Account VALIDATION/ACTIVITY
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------
            if (sResult == "NO ACCOUNT")
            {
                StatusMessage = "The account '" + Account + "' doesn't exist.";
                return;
            }
            else if (sResult == "AUTH FAILURE")
            {
                StatusMessage = "Wrong password for account '" + Account + "'.";
                return;
            }
            else
            {
                // HR_AccountStatus uses the same numbers as the first enum for the four stopping
                // cases, so those cases show the same messages.
                HR_AccountStatus eStatus = (HR_AccountStatus)Utils.CInt(sResult);
                switch (eStatus)
                {
                    case HR_AccountStatus.Banned:
                        MessageBox.Show("Your account is permanently banned.\r\n\r\nYou are not welcome to play any of our games.\r\n\r\nIf you feel this to be in error, please contact us at:  support@gamenet.example", "Account Banned", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is banned.  You are not welcome to play here.";
                        return;

                    case HR_AccountStatus.Inactive:
                        MessageBox.Show("Your account is expired.\r\n\r\nYour account subscription has has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Account Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your account is expired.  You will need to renew it to continue playing.";
                        return;

                    case HR_AccountStatus.Locked_Out:
                        MessageBox.Show("Your account is temporary suspended.\r\n\r\nYour account is currently restricted to prohibit gameplay at this time.\r\n\r\nIf you have any questions or feel this to be in error, contact us at:  lockout@gamenet.example", "Account suspended", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is suspended.  Contact support for details.";
                        return;

                    case HR_AccountStatus.Trial__Ended:
                        MessageBox.Show("Your account has expired.\r\n\r\nYour trial period to this game has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Trial Period Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your free trial period has expired.  You will need to activate or renew your account at our website to continue playing.";
                        return;
                }
            }
            // --------------------------------------------------------------

            // Get hostname:
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=hostname&g=1");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // As in DoLogin_Eaxia, the host is stored before the port request runs.
            sGameHost = sResult;

            // Get port:
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=port&g=1");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            sGamePort = sResult;

            // Get slots:
            StatusMessage = "Connecting to gamenet.example to obtain character slot information...";
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=qua&ac=" +
                                      Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=1");

            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }

            // Parsed the same way as in DoLogin_Eaxia: "used/max", with a zero maximum stopping
            // the login.
            string[] sResults = Utils.SubStrings(sResult, "/");
            int iCharSlots = Utils.CInt(sResults[0]);
            int iCharMax = Utils.CInt(sResults[1]);

            if (iCharMax == 0)
            {
                StatusMessage = "There seems to be a problem with your account.";
                return;
            }

            // Obtain characters list:
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=char&ac=" +
		                              Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=1");

            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------

            LBReset();
            
            try
            {
                // Populate character server:
                foreach (string sLine in Utils.SubStrings(sResult, "\r\n"))
                { LBAdd(sLine); }
            }
            catch { }

            // Get remaining character slots:
            if ((iCharMax - iCharSlots) > 0)
            { LBAdd("0|0|* Create a new character|NEW|new"); }

            StatusMessage = "Ready.";
            return;
        }
        // --------------------------------------------------------------
        private void DoLogin_Haelrahv2()
        {
            // --------------------------------------------------------------
            StatusMessage = "Connecting to " + GameName + "...";
            // Same five-step sequence against the same server as DoLogin_Haelrahv, but every
            // request carries game parameter 3.
            string sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=status&ac=" +
                                             Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=3");

            // Account VALIDATION/ACTIVITY
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------
            if (sResult == "NO ACCOUNT")
            {
                StatusMessage = "The account '" + Account + "' doesn't exist.";
                return;
            }
            else if (sResult == "AUTH FAILURE")
            {
                StatusMessage = "Wrong password for account '" + Account + "'.";
                return;
            }
            else
            {
                // Cast to HR_AccountStatus, just as in DoLogin_Haelrahv.
                HR_AccountStatus eStatus = (HR_AccountStatus)Utils.CInt(sResult);
                switch (eStatus)
                {
                    case HR_AccountStatus.Banned:
                        MessageBox.Show("Your account is permanently banned.\r\n\r\nYou are not welcome to play any of our games.\r\n\r\nIf you feel this to be in error, please contact us at:  support@gamenet.example", "Account Banned", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is banned.  You are not welcome to play here.";
                        return;

                    case HR_AccountStatus.Inactive:
                        MessageBox.Show("Your account is expired.\r\n\r\nYour account subscription has has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Account Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your account is expired.  You will need to renew it to continue playing.";
                        return;

                    case HR_AccountStatus.Locked_Out:
                        MessageBox.Show("Your account is temporary suspended.\r\n\r\nYour account is currently restricted to prohibit gameplay at this time.\r\n\r\nIf you have any questions or feel this to be in error, contact us at:  lockout@gamenet.example", "Account suspended", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is suspended.  Contact support for details.";
                        return;

                    case HR_AccountStatus.Trial__Ended:
                        MessageBox.Show("Your account has expired.\r\n\r\nYour trial period to this game has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Trial Period Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your free trial period has expired.  You will need to activate or renew your account at our website to continue playing.";
                        return;
                }
            }
            // --------------------------------------------------------------

            // Get hostname:
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=hostname&g=3");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            sGameHost = sResult;

            // Get port:
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=port&g=3");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            sGamePort = sResult;

            // Get slots:
            StatusMessage = "Connecting to gamenet.example to obtain character slot information...";
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=qua&ac=" +
                                      Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=3");

            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }

            // Slot counts are parsed and checked just as in the other login routines.
            string[] sResults = Utils.SubStrings(sResult, "/");
            int iCharSlots = Utils.CInt(sResults[0]);
            int iCharMax = Utils.CInt(sResults[1]);

            if (iCharMax == 0)
            {
                StatusMessage = "There seems to be a problem with your account.";
                return;
            }

            // Obtain characters list:
            sResult = Utils.PageFetch("http://game.realmtwo.example/c/index.php?req=char&ac=" +
		                              Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=3");

            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------

            LBReset();
            
            try
            {
                // Populate character server:
                foreach (string sLine in Utils.SubStrings(sResult, "\r\n"))
                { LBAdd(sLine); }
            }
            catch { }

            // Get remaining character slots:
            if ((iCharMax - iCharSlots) > 0)
            { LBAdd("0|0|* Create a new character|NEW|new"); }

            StatusMessage = "Ready.";
            return;
        }
        // --------------------------------------------------------------
        private void DoLogin_CodexOfLegends()
        {
            // --------------------------------------------------------------
            StatusMessage = "Connecting to " + GameName + "...";
            // Same five-step sequence sent to a third server with game parameter 2, and the status
            // reply is cast to CL_AccountStatus.
            string sResult = Utils.PageFetch("http://game.realmthree.example/c/index.php?req=status&ac=" +
                                             Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=2");

            // Account VALIDATION/ACTIVITY
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------
            if (sResult == "NO ACCOUNT")
            {
                StatusMessage = "The account '" + Account + "' doesn't exist.";
                return;
            }
            else if (sResult == "AUTH FAILURE")
            {
                StatusMessage = "Wrong password for account '" + Account + "'.";
                return;
            }
            else
            {
                // CL_AccountStatus holds the same values as HR_AccountStatus, so these stopping
                // cases behave as they do in the two routines above.
                CL_AccountStatus eStatus = (CL_AccountStatus)Utils.CInt(sResult);
                switch (eStatus)
                {
                    case CL_AccountStatus.Banned:
                        MessageBox.Show("Your account is permanently banned.\r\n\r\nYou are not welcome to play any of our games.\r\n\r\nIf you feel this to be in error, please contact us at:  support@gamenet.example", "Account Banned", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is banned.  You are not welcome to play here.";
                        return;

                    case CL_AccountStatus.Inactive:
                        MessageBox.Show("Your account is expired.\r\n\r\nYour account subscription has has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Account Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your account is expired.  You will need to renew it to continue playing.";
                        return;

                    case CL_AccountStatus.Locked_Out:
                        MessageBox.Show("Your account is temporary suspended.\r\n\r\nYour account is currently restricted to prohibit gameplay at this time.\r\n\r\nIf you have any questions or feel this to be in error, contact us at:  lockout@gamenet.example", "Account suspended", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        StatusMessage = "Your account is suspended.  Contact support for details.";
                        return;

                    case CL_AccountStatus.Trial__Ended:
                        MessageBox.Show("Your account has expired.\r\n\r\nYour trial period to this game has expired.  To continue playing, please\r\nvisit our website at www.gamenet.example and renew your subscription.\r\n\r\nIf you have any questions, contact us at:  billing@gamenet.example", "Trial Period Expired", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        StatusMessage = "Your free trial period has expired.  You will need to activate or renew your account at our website to continue playing.";
                        return;
                }
            }
            // --------------------------------------------------------------

            // Get hostname:
            sResult = Utils.PageFetch("http://game.realmthree.example/c/index.php?req=hostname&g=2");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            sGameHost = sResult;

            // Get port:
            sResult = Utils.PageFetch("http://game.realmthree.example/c/index.php?req=port&g=2");
            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            sGamePort = sResult;

            // Get slots:
            StatusMessage = "Connecting to gamenet.example to obtain character slot information...";
            sResult = Utils.PageFetch("http://game.realmthree.example/c/index.php?req=qua&ac=" +
                                      Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=2");

            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }

            // For "4/4" the difference is zero, so no "create new" entry is added and only
            // existing characters are listed.
            string[] sResults = Utils.SubStrings(sResult, "/");
            int iCharSlots = Utils.CInt(sResults[0]);
            int iCharMax = Utils.CInt(sResults[1]);

            if (iCharMax == 0)
            {
                StatusMessage = "There seems to be a problem with your account.";
                return;
            }

            // Obtain characters list:
            sResult = Utils.PageFetch("http://game.realmthree.example/c/index.php?req=char&ac=" +
		                              Uri.EscapeDataString(Account.Trim()) + "&pw=" + Uri.EscapeDataString(Password.Trim()) + "&g=2");

            if (sResult == "[timeout]")
            {
                StatusMessage = "Timed out trying to reach the login server!";
                return;
            }
            else if (sResult.StartsWith("[exception: "))
            {
                StatusMessage = "The login server is temporarily offline.";
                return;
            }
            // --------------------------------------------------------------

            LBReset();
            
            try
            {
                // Populate character server:
                foreach (string sLine in Utils.SubStrings(sResult, "\r\n"))
                { LBAdd(sLine); }
            }
            catch { }

            // Get remaining character slots:
            if ((iCharMax - iCharSlots) > 0)
            { LBAdd("0|0|* Create a new character|NEW|new"); }

            StatusMessage = "Ready.";
            return;
        }
        // --------------------------------------------------------------
        private void DoFenroRia()
        {
            // Builds the launch file as KEY=VALUE lines, each ending in CRLF, then writes it
            // beside the application and opens it with Process.Start, which hands the file to
            // whatever program the shell has registered for its extension.
            string sSAL = string.Empty;
            // --------------------------------------------------------------
            sSAL += "UPPORT=5535\r\n";
            // The client entries are fixed; only the game code, host, port and KEY lines depend on
            // state.
            sSAL += "GAME=WIZ\r\n";
            // Mode index 1, 2 or 3 picks a matching game code; index 0, or "-1" when nothing is
            // selected, falls to the last branch.
            if (Mode == "1") { sSAL += "GAMECODE=DR\r\n"; }
            else if (Mode == "2") { sSAL += "GAMECODE=MO\r\n"; }
            else if (Mode == "3") { sSAL += "GAMECODE=HX\r\n"; }
            else { sSAL += "GAMECODE=GS\r\n"; }
            sSAL += "FULLGAMENAME=Wizard Front End\r\n";
            sSAL += "GAMEFILE=WIZARD.EXE\r\n";
            // Host and port come from the last login that reached those requests; if none did,
            // both lines are written with empty values.
            sSAL += "GAMEHOST=" + sGameHost + "\r\n";
            sSAL += "GAMEPORT=" + sGamePort + "\r\n";
            // --------------------------------------------------------------
            if (GameName == "Eaxia Online")
                { sSAL += "KEY=" + Account + "|" + Password + "|" + CurrentCharacterSelected.ShortName + "\r\n"; }
            else
            {
                // For the game coded 0 the KEY line is account|password|short name; for the other
                // games it carries the login prefix and sends NEW when the selected entry's ID is
                // "0" (the "create new" entry), otherwise the full name. Any old file is deleted
                // first, with errors ignored, before the new one is written and opened.
                if (CurrentCharacterSelected.ID == "0")
                    { sSAL += "KEY=WIZLOGIN " + Account + "|" + Password + "|NEW\r\n"; }
                else
                    { sSAL += "KEY=WIZLOGIN " + Account + "|" + Password + "|" + CurrentCharacterSelected.FullName + "\r\n"; }
            }
            // --------------------------------------------------------------
            // Delete previous SAL if it exists:
            try
            { File.Delete(Utils.AppFolder + "\\FenroRia.sal"); }
            catch { }
            // --------------------------------------------------------------
            // Create Wizard SAL file:
            File.WriteAllText(Utils.AppFolder + "\\FenroRia.sal", sSAL);
            // --------------------------------------------------------------
            // Open Wizard with sterm credentials file:
            Process.Start(Utils.AppFolder + "\\FenroRia.sal");
        }

        // *****************************************************************
        // ************************* CONTROL EVENTS ************************
        // *****************************************************************
        #region Control Events
        public frmMain()
        {
            // Controls must exist before the lists are filled, and the lists must be filled before
            // LoadSettings, which restores selections by index.
            InitializeComponent();
            // --------------------------------------------------------------
            ddlGame.ImageList.Images.Add(Resources.icon_int_eo);
            // Images go in at indices 0, 1 and 2 in this order, and the second argument of each
            // item below refers to these indices.
            ddlGame.ImageList.Images.Add(Resources.icon_int_hr);
            ddlGame.ImageList.Images.Add(Resources.icon_int_cl);
            ddlGame.Items.Add(new ComboBoxImagesItem(" Eaxia Online", 0));
            ddlGame.Items.Add(new ComboBoxImagesItem(" Haelrahv", 1));
            // The two extra games are offered only when the DevMode setting reads exactly "True";
            // the first of them reuses image 1.
            if (Utils.GetAppSetting("DevMode") == "True")
            {
                ddlGame.Items.Add(new ComboBoxImagesItem(" Haelrahv 2", 1));
                ddlGame.Items.Add(new ComboBoxImagesItem(" Codex of Legends", 2));
            }
            // Selecting the first game here keeps GetGame from meeting a null SelectedItem before
            // any settings load.
            ddlGame.SelectedIndex = 0;


            // All four modes share image 0; their list position is what GetMode returns and what
            // SaveSettings stores.
            ddlMode.ImageList.Images.Add(Resources.icon_int_wizard);
            ddlMode.Items.Add(new ComboBoxImagesItem(" GemStone IV ®", 0));
            ddlMode.Items.Add(new ComboBoxImagesItem(" DragonRealms ®", 0));
            ddlMode.Items.Add(new ComboBoxImagesItem(" Modus Operandi ®", 0));
            ddlMode.Items.Add(new ComboBoxImagesItem(" Aliance of Heroes ®", 0));
            ddlMode.SelectedIndex = 0;
            // --------------------------------------------------------------
            LoadSettings();
        }
        // --------------------------------------------------------------
        private void LoadSettings()
        {
            // Matches the "True" that bool.ToString writes in SaveSettings; anything else,
            // including a missing setting, leaves every control at its default.
            chkSaveInfo.Checked = Utils.GetAppSetting("ConfigurationSaved") == "True";
            if (chkSaveInfo.Checked)
            {
                // <Account & Password, Decrypting, & Viewing>
                txtAccount.Text = Utils.GetAppSetting("AC").Trim();
                // A failed decryption is swallowed and leaves the password box empty, so the user
                // just has to type it again.
                try
                {
                    txtPassword.Text = PSEncryption.Decrypt(Utils.GetAppSetting("PW"),
                                                            "ENCRYPTION_KEY_PLACEHOLDER").Trim();
                }
                catch { }
                // </Account & Password, Decrypting, & Viewing>

                // <Game Selection>
                try { ddlGame.SelectedIndex = Utils.CInt(Utils.GetAppSetting("Service")); }
                catch { }
                // <Game Selection>

                // <Game Mode Selection>
                try { ddlMode.SelectedIndex = Utils.CInt(Utils.GetAppSetting("WizardMode")); }
                catch { }
                // <Game Mode Selection>

                // <Account List>
                ClearOutAndReloadAccountList();
                // </Account List>
            }
        }
        // --------------------------------------------------------------
        private void ClearOutAndReloadAccountList()
        {
            // Rebuilds the combo from the stored lists, then reselects the current account;
            // SaveSettings calls this after writing so the combo matches what was stored.
            ddlAccount.Items.Clear();
            // --------------------------------------------------------------
            string[] sLIST_AC = Utils.SubStrings(Utils.GetAppSetting("AC_All"), "|");
            // AC_All and PW_All are parallel pipe-separated lists, pairing the account at position
            // i with the encrypted password at position i.
            string[] sLIST_PW = Utils.SubStrings(Utils.GetAppSetting("PW_All"), "|");
            try
            {
                for (int i = 0; i < sLIST_AC.Length; i++)
                {
                    try
                    {
                        // A missing password entry or a failed decryption throws for that one pair
                        // only; the inner catch skips it and the loop goes on with the next.
                        ddlAccount.Items.Add(new GameAccount(sLIST_AC[i], 
                            PSEncryption.Decrypt(sLIST_PW[i], "ENCRYPTION_KEY_PLACEHOLDER")));
                    }
                    catch { }
                }
            }
            catch { }

            // --------------------------------------------------------------
            bool bAlreadyAdded = false;
            // Looks for the stored entry whose normalised name equals the hidden account box;
            // setting SelectedIndex raises ddlAccount_SelectedIndexChanged, which refills both
            // boxes from that entry.
            for (int i = 0; i < ddlAccount.Items.Count; i++)
            {
                GameAccount GA = (GameAccount)ddlAccount.Items[i];
                if (GA.Account == txtAccount.Text.Trim().ToUpper())
                {
                    bAlreadyAdded = true;
                    ddlAccount.SelectedIndex = i;
                    break;
                }
            }
            if (!bAlreadyAdded)
            {
                // An account typed before and not yet in the stored list is added from the boxes
                // so it still appears selected; a blank account adds nothing.
                if (txtAccount.Text.Trim().Length > 0)
                { ddlAccount.Items.Add(new GameAccount(txtAccount.Text, txtPassword.Text)); ddlAccount.SelectedIndex = ddlAccount.Items.Count - 1; }
            }
        }
        // --------------------------------------------------------------
        private void SaveSettings()
        {
            // The combo's editable text is the user's real entry, so it is copied into the hidden
            // box that Account reads before anything is saved.
            if (txtAccount.Text != ddlAccount.Text)
            {
                txtAccount.Text = ddlAccount.Text;
            }

            // The checkbox state and both selections are saved every time, while account details
            // are saved only when the box is checked.
            Utils.SetAppSetting("ConfigurationSaved", chkSaveInfo.Checked.ToString());
            Utils.SetAppSetting("Service", ddlGame.SelectedIndex.ToString());
            Utils.SetAppSetting("WizardMode", ddlMode.SelectedIndex.ToString());
            if (chkSaveInfo.Checked)
            {
                Utils.SetAppSetting("AC", txtAccount.Text.Trim());
                Utils.SetAppSetting("PW", PSEncryption.Encrypt(txtPassword.Text.Trim(), "ENCRYPTION_KEY_PLACEHOLDER"));
                // --------------------------------------------------------------
                string sLIST_AC = string.Empty;
                string sLIST_PW = string.Empty;
                bool bAlreadyAdded = false;
                // Rewrites both lists from the combo items in order, so deleted entries drop out
                // and every entry keeps its place in both lists.
                for (int i = 0; i < ddlAccount.Items.Count; i++)
                {
                    GameAccount GA = (GameAccount)ddlAccount.Items[i];
                    sLIST_AC += GA.Account + "|";
                    // For the entry matching the combo text, the password box's current value
                    // replaces the stored one, so a changed password is saved; every other entry
                    // re-encrypts its own password.
                    if (ddlAccount.Text.Trim().ToUpper() == GA.Account)
                    {
                        sLIST_PW += PSEncryption.Encrypt(txtPassword.Text.Trim(), "ENCRYPTION_KEY_PLACEHOLDER") + "|";
                        bAlreadyAdded = true;
                    }
                    else
                        { sLIST_PW += PSEncryption.Encrypt(GA.Password, "ENCRYPTION_KEY_PLACEHOLDER") + "|"; }
                }
                // A name typed into the combo but never added with the plus button is appended
                // with the current password, so "A" and "B" plus a typed "c" store "A|B|C|".
                if (!bAlreadyAdded)
                {
                    sLIST_AC += ddlAccount.Text.Trim().ToUpper() + "|";
                    sLIST_PW += PSEncryption.Encrypt(txtPassword.Text.Trim(), "ENCRYPTION_KEY_PLACEHOLDER") + "|";
                }
                Utils.SetAppSetting("AC_All", sLIST_AC);
                Utils.SetAppSetting("PW_All", sLIST_PW);
                // Reloading runs after the write so the combo reflects exactly what is now stored.
                ClearOutAndReloadAccountList();
            }
        }
        // --------------------------------------------------------------
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Puts the caret at the end of the account text without selecting it, ready for
            // typing.
            ddlAccount.Focus();
            ddlAccount.SelectionLength = 0;
            ddlAccount.SelectionStart = ddlAccount.Text.Length;
            // --------------------------------------------------------------
            // Announcements:
            Thread t = new Thread(new ThreadStart(GetAnnouncements));
            // Started from Shown rather than the constructor because the status updates go through
            // Invoke, which needs the form's window handle to exist already.
            t.IsBackground = true;
            t.Start();
        }
        // --------------------------------------------------------------
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        { SaveSettings(); }
        // --------------------------------------------------------------
        private void trayIcon_DoubleClick(object sender, EventArgs e)
        {
            // Undoes btnMinimize_Click: the form is shown and activated again and the tray icon
            // hidden.
            this.Show();
            Activate();
            trayIcon.Visible = false;
        }
        // --------------------------------------------------------------
        private bool bIsDragging = false;
        /// <summary>
        /// The grab point in the coordinates of the control that was pressed; holding it keeps the
        /// window from jumping to put its corner under the cursor.
        /// </summary>
        private Point pOffset;

        private void frmMain_MouseDown(object sender, MouseEventArgs e)
        {
            // The window has no border, so dragging the bare form surface is one of the two ways
            // to move it.
            bIsDragging = true;			// Set Dragging Flag
            pOffset = new Point(e.X, e.Y);
        }

        private void frmMain_MouseUp(object sender, MouseEventArgs e)
        { bIsDragging = false; }		// Turn dragging flag off

        private void frmMain_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bIsDragging) return;
            Point p = this.PointToScreen(new Point(e.X, e.Y));
            // Converts the cursor to screen coordinates and subtracts the grab point: grabbing at
            // (100, 10) with the cursor at screen (500, 300) puts the window at (400, 290).
            this.Location = new Point(p.X - this.pOffset.X, p.Y - this.pOffset.Y);
        }
        /// <summary>
        /// The title bar image sits at (0, 0), so its local coordinates equal the form's and the
        /// same offset arithmetic works.
        /// </summary>
        private void picTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            bIsDragging = true;			// Set Dragging Flag
            pOffset = new Point(e.X, e.Y);
        }

        private void picTitleBar_MouseUp(object sender, MouseEventArgs e)
        { bIsDragging = false; }		// Turn dragging flag off

        private void picTitleBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bIsDragging) return;
            Point p = this.PointToScreen(new Point(e.X, e.Y));
            this.Location = new Point(p.X - this.pOffset.X, p.Y - this.pOffset.Y);
        }
        // --------------------------------------------------------------
        private void btnClose_MouseDown(object sender, MouseEventArgs e)
        { btnClose.BackgroundImage = Resources.btn_close_down; }
        
        /// <summary>
        /// Restores the raised image when the mouse is released, pairing with the pressed image set
        /// on mouse down.
        /// </summary>
        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        { btnClose.BackgroundImage = Resources.btn_close_up; }

        private void btnClose_Click(object sender, EventArgs e)
        { this.Close(); }
        
        /// <summary>
        /// Entering the button calls Focus on the title bar image instead, and the same handler
        /// appears on each image button.
        /// </summary>
        private void btnClose_Enter(object sender, EventArgs e)
        { picTitleBar.Focus(); }
        // --------------------------------------------------------------
        private void btnMinimize_MouseDown(object sender, MouseEventArgs e)
        { btnMinimize.BackgroundImage = Resources.btn_minimize_down; }

        private void btnMinimize_MouseUp(object sender, MouseEventArgs e)
        { btnMinimize.BackgroundImage = Resources.btn_minimize_up; }

        /// <summary>
        /// Minimising hides the form and shows the tray icon instead of using the window's
        /// minimised state; trayIcon_DoubleClick reverses it.
        /// </summary>
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            trayIcon.Visible = true;
            this.Hide();
        }

        private void btnMinimize_Enter(object sender, EventArgs e)
        { picTitleBar.Focus(); }
        // --------------------------------------------------------------
        private void picLogo_Click(object sender, EventArgs e)
        { Process.Start("http://www.gamenet.example/"); }
        // --------------------------------------------------------------
        private void btnLogin_MouseDown(object sender, MouseEventArgs e)
        { btnLogin.BackgroundImage = Resources.btn_login_down; }

        private void btnLogin_MouseUp(object sender, MouseEventArgs e)
        { btnLogin.BackgroundImage = Resources.btn_login_up; }

        private void btnLogin_Enter(object sender, EventArgs e)
        { picTitleBar.Focus(); }

        /// <summary>
        /// Saving first copies the combo text into the hidden account box that DoLogin reads, then
        /// the login runs on a background thread so the window stays responsive during the blocking
        /// requests.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            SaveSettings();
            Thread t = new Thread(new ThreadStart(DoLogin));
            t.IsBackground = true;
            t.Start();
        }
        // --------------------------------------------------------------
        private void btnFenroRia_MouseDown(object sender, MouseEventArgs e)
        { btnFenroRia.BackgroundImage = Resources.btn_fenroria_down; }

        private void btnFenroRia_MouseUp(object sender, MouseEventArgs e)
        { btnFenroRia.BackgroundImage = Resources.btn_fenroria_up; }

        private void btnFenroRia_Enter(object sender, EventArgs e)
        { picTitleBar.Focus(); }

        private void btnFenroRia_Click(object sender, EventArgs e)
        {
            // Launching needs a character to be selected; with an empty or unselected list the
            // click does nothing.
            if (lstCharacters.Items.Count < 1) return;
            if (lstCharacters.SelectedIndex < 0) return;
            Thread t = new Thread(new ThreadStart(DoFenroRia));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Double-clicking a character goes through the same checks and launch as the button.
        /// </summary>
        private void lstCharacters_DoubleClick(object sender, EventArgs e)
        { btnFenroRia_Click(sender, e); }
        #endregion
        // --------------------------------------------------------------
        private void btnAddAccount_Click(object sender, EventArgs e)
        {
            // Blank names are ignored, and so is any name already present when compared in the
            // upper-cased Account form.
            if (ddlAccount.Text.Trim().Length < 1) { return; };
            for (int i=0;i<ddlAccount.Items.Count;i++)
            {
                if (((GameAccount)ddlAccount.Items[i]).Account == ddlAccount.Text.Trim().ToUpper()) { return; }
            }
            // The new entry takes the current password box text; selecting it raises
            // ddlAccount_SelectedIndexChanged, which writes the normalised name and trimmed
            // password back into the boxes.
            ddlAccount.Items.Add(new GameAccount(ddlAccount.Text, txtPassword.Text));
            ddlAccount.SelectedIndex = ddlAccount.Items.Count - 1;
        }

        private void btnDeleteAccount_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected RemoveAt(-1) throws and the catch skips clearing the
                // boxes; the removal reaches stored settings only when SaveSettings later runs
                // with the save box checked.
                ddlAccount.Items.RemoveAt(ddlAccount.SelectedIndex);
                txtAccount.Text = string.Empty;
                txtPassword.Text = string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// Clears both boxes first so that a null or failed selection leaves them empty rather than
        /// showing the previous account.
        /// </summary>
        private void ddlAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtAccount.Text = string.Empty;
            txtPassword.Text = string.Empty;
            try
            {
                GameAccount GA = (GameAccount)ddlAccount.SelectedItem;
                txtAccount.Text = GA.Account;
                txtPassword.Text = GA.Password;
            }
            catch { }
        }

        private void ddlAccount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter here does what the login button does, and marking the key handled
            // stops the control from processing it further; the next four handlers repeat this for
            // the other input controls.
            if (e.KeyChar == (char)Keys.Enter)
            {
                SaveSettings();
                Thread t = new Thread(new ThreadStart(DoLogin));
                t.IsBackground = true;
                t.Start();
                e.Handled = true;               
            }            
        }

        private void txtPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                SaveSettings();
                Thread t = new Thread(new ThreadStart(DoLogin));
                t.IsBackground = true;
                t.Start();
                e.Handled = true;               
            }            
        }

        private void ddlGame_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                SaveSettings();
                Thread t = new Thread(new ThreadStart(DoLogin));
                t.IsBackground = true;
                t.Start();
                e.Handled = true;               
            }            
        }

        private void ddlMode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                SaveSettings();
                Thread t = new Thread(new ThreadStart(DoLogin));
                t.IsBackground = true;
                t.Start();
                e.Handled = true;               
            }            
        }

        private void chkSaveInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                SaveSettings();
                Thread t = new Thread(new ThreadStart(DoLogin));
                t.IsBackground = true;
                t.Start();
                e.Handled = true;               
            }            
        }
        // --------------------------------------------------------------
    }
}
