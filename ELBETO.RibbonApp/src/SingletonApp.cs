using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;


namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Ensures that only one instance of the application runs in the current session
    /// and wakes the running instance when requested.
    /// </summary>
    abstract public class SingletonApp
    {
        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string in every process. All
        /// copies of this entry assembly, with the same name and version, therefore agree on the
        /// wake-up message.
        /// </summary>
        public static readonly uint WakeupMessage = RegisterWindowMessage("WAKEUP " + Assembly.GetEntryAssembly().FullName);
        /// <summary>
        /// Posting to this handle sends the message to every top-level window. Windows that do not
        /// know the id ignore it.
        /// </summary>
        private static IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        private static Mutex s_mutex;

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);


        /// <summary>
        /// Verifies that the current instance of this application in this session is the only copy of the application running.
        /// </summary>
        /// <param name="mainForm">Reference to main form.</param>
        /// <param name="multipleInstanceAction">Determines the result when multiple instances of
        /// the application object are found.</param>
        /// <returns>True if there is only one copy of the application; otherwise, false.</returns>
        public static bool CheckIfMultipleInstance(Form mainForm, MultipleInstanceAction multipleInstanceAction)
        {
            bool isFirstInstance = IsFirstInstance();
            if (isFirstInstance) {
                // Ownership is released when the main form closes. A mutex must be released on the
                // thread that acquired it, so this check has to run on the UI thread.
                mainForm.FormClosing += new FormClosingEventHandler(OnMainFormClosing);
            } else {
                switch (multipleInstanceAction) {
                    // Allow lets a second copy run without owning the mutex and without
                    // registering any release.
                    case MultipleInstanceAction.Allow:
                        break;
                    case MultipleInstanceAction.ActivateFirstInstance:
                        // PostMessage returns without waiting. False tells the caller to exit.
                        PostMessage(HWND_BROADCAST, WakeupMessage, IntPtr.Zero, IntPtr.Zero);
                        return false;
                    case MultipleInstanceAction.DisplayError:
                        ShowAlreadyStartedMessage();
                        return false;
                    case MultipleInstanceAction.Shutdown:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Verifies that the current instance of this application in this session is the only copy of the application running.
        /// </summary>
        /// <param name="multipleInstanceAction">Determines the result when multiple instances of
        /// the application object are found.</param>
        /// <returns>True if there is only one copy of the application; otherwise, false.</returns>
        public static bool CheckIfMultipleInstance(MultipleInstanceAction multipleInstanceAction)
        {
            bool isFirstInstance = IsFirstInstance();
            if (isFirstInstance) {
                // This overload holds the mutex until the application exits, rather than until a
                // form closes.
                Application.ApplicationExit += new EventHandler(OnExit);
            } else {
                switch (multipleInstanceAction) {
                    case MultipleInstanceAction.Allow:
                        break;
                    case MultipleInstanceAction.ActivateFirstInstance:
                        PostMessage(HWND_BROADCAST, WakeupMessage, IntPtr.Zero, IntPtr.Zero);
                        return false;
                    case MultipleInstanceAction.DisplayError:
                        ShowAlreadyStartedMessage();
                        return false;
                    case MultipleInstanceAction.Shutdown:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Remove outstanding mutex lock.
        /// </summary>
        /// <param name="sender">Sender reference.</param>
        /// <param name="args">Common event arguments.</param>
        private static void OnExit(object sender, EventArgs args)
        {
            if (null != s_mutex) {
                s_mutex.ReleaseMutex();
                s_mutex.Close();
            }
        }

        /// <summary>
        /// Release mutex for next instance.
        /// </summary>
        private static void ReleaseMutex()
        {
            if (null != s_mutex) {
                s_mutex.ReleaseMutex();
                s_mutex.Close();
            }
        }

        private static bool IsFirstInstance()
        {

            Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
            // The Local prefix limits the mutex to the current session. The full name includes the
            // version, so different versions do not block each other.
            string mutexName = "Local\\" + entryAssembly.FullName;


            if (null == s_mutex)
                s_mutex = new Mutex(false, mutexName);
            bool bOwns = false;
            // A zero timeout tests without waiting, and true means this thread now owns the mutex.
            // A mutex left by a process that exited without releasing it raises
            // AbandonedMutexException here, and this thread then owns it.
            try {
                bOwns = s_mutex.WaitOne(TimeSpan.Zero, false);
            } catch (AbandonedMutexException) {
                bOwns = true;
            }
            return bOwns;
        }

        /// <summary>
        /// Explains that only one instance of BarCopilot is allowed.
        /// </summary>
        private static void ShowAlreadyStartedMessage()
        {
            MessageBox.Show(
                string.Format("{0} is already started.", Application.ProductName),
                "Application Already Started",
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }

        private static void OnMainFormClosing(object sender, EventArgs args)
        {
            ReleaseMutex();
        }
    }

    /// <summary>
    /// Event args that wrap wakeup parameters.
    /// </summary>
    public class NextInstanceStartupEventArgs : EventArgs
    {
        public NextInstanceStartupEventArgs()
        {
        }
    }

    /// <summary>
    /// Describes options for managing multiple instances of BarCopilot.
    /// </summary>
    public class MultipleInstanceOptions
    {
        // Fields
        private MultipleInstanceAction m_action;

        // Internal Default Constructor so that default options can be pulled out automatically.
        // If no options object is given.
        internal MultipleInstanceOptions()
            : this(MultipleInstanceAction.ActivateFirstInstance) {
        }

        /// <summary>
        /// Public callers must choose an action. The internal parameterless constructor defaults to
        /// ActivateFirstInstance.
        /// </summary>
        public MultipleInstanceOptions(MultipleInstanceAction action)
        {
            m_action = action;
        }

        #region Properties

        internal MultipleInstanceAction Action
        {
            get { return m_action; }
        }

        #endregion
    }
}
