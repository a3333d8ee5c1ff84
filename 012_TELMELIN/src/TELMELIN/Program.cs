/*
 * Starts the Windows Forms app as a single instance across all sessions, guarded by a named global
 * mutex that every user may open. Exception handlers are installed first, so failures on the UI
 * thread or on other threads end in DoUnexpectedShutDown. That method logs the exception and exits
 * with code 0 for a recognised requested stop, or shows a message box and exits with code 1
 * otherwise. A second instance finds the mutex already exists and returns without showing any
 * window.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace TELMELIN
{
    internal static class Program
    {
        private static Mutex mutex;
        private static bool createdNewMutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.ThreadException += Application_ThreadException;
            // CatchException routes UI-thread exceptions to Application_ThreadException instead of
            // the default error dialog, and WinForms accepts this only before any window is
            // created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            //// Wire-up Network Access Control Rule to global/everyone
            MutexAccessRule allowRule = new MutexAccessRule(
                new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                MutexRights.FullControl,
                AccessControlType.Allow
                );
            MutexSecurity securitySettings = new MutexSecurity();
            securitySettings.AddAccessRule(allowRule);

            // createdNewMutex is true only in the first process to create this name. Any later
            // process skips Run and falls through to exit.
            using (mutex = new Mutex(false, @"Global\{89e50d00-9f50-4ccf-ad5b-702472476683}", out createdNewMutex, securitySettings))
            {
                try
                {
                    if (createdNewMutex == true)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new MainWindow());
                    }
                }
                catch (AbandonedMutexException)
                {
                    // Another instance of this Client Manager is currently shutting down
                    // Disregard this exception and just exit
                }
                catch (Exception ex)
                {
                    DoUnexpectedShutDown(ex);
                }
                finally
                {
                    // Only the process that created the mutex reaches the release, and a second
                    // instance leaves it alone.
                    if (createdNewMutex)
                    {
                        mutex.ReleaseMutex();
                    }
                }
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Exceptions from threads other than the UI thread arrive here, and a thrown object
            // that is not an Exception is ignored.
            var ex = e.ExceptionObject as Exception;

            if (ex != null)
            {
                DoUnexpectedShutDown(ex);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            DoUnexpectedShutDown(e.Exception);
        }

        private static void DoUnexpectedShutDown(Exception ex)
        {
            // the main window is handling closing. Exit gracefully
            Logger.RecordShutdown(ex);
            var appEx = ex as ApplicationException;
            // An ApplicationException whose message starts with NGS.Stop or Exit is treated as a
            // requested shutdown. Its inner exception is logged too, and the process exits with
            // code 0 without a message box.
            if (appEx != null && (appEx.Message.StartsWith("NGS.Stop") || appEx.Message.StartsWith("Exit")))
            {
                if (appEx.InnerException != null)
                {
                    Logger.RecordShutdown(ex.InnerException);
                }
                Application.Exit();
                Environment.Exit(0); // we need to actually exit due to the messaging port still being open
            }
            else
            {
                // Any other exception shows a message naming the assembly, for example TELMELIN,
                // and then exits with code 1.
                var appName = typeof(Program).Assembly.GetName().Name;

                MessageBox.Show($"An unexpected error occurred. {appName} must be restarted to continue", appName);
                Application.Exit();
                Environment.Exit(1);
            }
        }
    }
}
