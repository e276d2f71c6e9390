/*
 * Handles web application startup and holds the one shared engine connection built from the AcoSDK
 * library. Login starts the SDK at a configured or default version, checks that the data folder
 * exists, opens the company and logs in the configured user, and stores the AcombaX it created in
 * the static acomba field. Logout closes that company and clears the field. Login reports failure
 * by writing a message to the "State" app setting rather than by throwing, so callers must read
 * that setting after calling it. GetErrorMessage and GetSDKVersion build their own SDK objects and
 * work without a login.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.Configuration;
using System.Runtime.InteropServices;
using System.IO;
using AcoSDK;
using log4net;
using log4net.Config;

namespace Acomba_wrapper
{
    public class Global : System.Web.HttpApplication
    {
        private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(Global));

        private const string ACOMBA_CLSID = "00000072-0000-000F-1000-000AC0BA1001";
        private const string USER_CLSID = "00000076-0000-000F-1000-000AC0BA1001";
        private const string SDK_CLSID = "00000115-0000-000F-1000-000AC0BA1001";

        /// <summary>
        /// Shared by every request and session. Login assigns it, Logout closes it and sets it to
        /// null, and code running between the two uses whatever instance is current.
        /// </summary>
        public static AcoSDK.AcombaX acomba;

        private void Application_Start(object sender, EventArgs e)
        {
            // Loads the log4net settings from the application configuration, so LOG calls made
            // before this runs produce no configured output.
            XmlConfigurator.Configure();
        }

        private void Application_End(object sender, EventArgs e)
        {
        }

        private void Application_Error(object sender, EventArgs e)
        {

        }

        private void Session_Start(object sender, EventArgs e)
        {
        }

        private void Session_End(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Creates a new AcoSDKX on each call and returns that object's version, whether or not
        /// anyone is logged in.
        /// </summary>
        public static int GetSDKVersion()
        {
            AcoSDK.AcoSDKX sdk = new AcoSDK.AcoSDKX();

            return sdk.VaVersionSDK;
        }

        public static void Login()
        {
            // The new instance replaces the shared one before the SDK is started, and it is also
            // the one used to turn error codes into text on every failure path below, including a
            // failed Start.
            acomba = new AcoSDK.AcombaX();

            AcoSDK.AcoSDKX sdk = new AcoSDK.AcoSDKX();

            AcoSDK.User user = new AcoSDK.User();

            LOG.Debug("Login()");
            // A failure of an earlier login does not outlive it.
            if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings["State"]))
                ConfigurationManager.AppSettings["State"] = "";

            // With no SDKVersion key the SDK's own version is used; a value such as "5000" becomes
            // 5000, and a non-numeric value makes Convert.ToInt32 throw out of Login.
            int sdkversion = WebConfigurationManager.AppSettings["SDKVersion"] == null ? sdk.VaVersionSDK : Convert.ToInt32(WebConfigurationManager.AppSettings["SDKVersion"]);
            LOG.Info("AcombaWS " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + " Using SDK version " + sdkversion);

            // Zero means success; any other code stays in error and becomes the State message in
            // the final else branch.
            int error = sdk.Start(sdkversion);
            int exist;

            string acomba_password;
            // The indexer returns null for a missing key, so a missing DataPath or ExecPath makes
            // ToString throw a NullReferenceException out of Login instead of setting State.
            String acomba_data_path = WebConfigurationManager.AppSettings["DataPath"].ToString();
            LOG.Info("Fichier de données :  " + acomba_data_path);
            String path_executable = WebConfigurationManager.AppSettings["ExecPath"].ToString();
     
            LOG.Debug(System.Security.Principal.WindowsIdentity.GetCurrent().Name + " Ouverture de la compagnie " + acomba_data_path);


            // Success opening Acomba engine
            if (error == 0)
            {
                LOG.Debug("Calling Directory.Exists");
                // This path returns early and skips the check at the end, so it logs State itself.
                if (!System.IO.Directory.Exists(acomba_data_path))
                {
                    ConfigurationManager.AppSettings["State"] = "Répertoire inexistant " + acomba_data_path;
                    LOG.Error(ConfigurationManager.AppSettings["State"]);
                    return;
                }
                LOG.Debug("Calling Directory.Exists completed");

                // Company must exists
                LOG.Debug("Calling acomba.CompanyExists");
                // A result of zero is treated as "no company", and that same value is what gets
                // passed to GetErrorMessage in the matching else branch.
                exist = acomba.CompanyExists(acomba_data_path);
                LOG.Debug("Calling acomba.CompanyExists completed : " + exist);
                if (exist != 0)
                {
                    // Open company
                    LOG.Debug("Calling OpenCompany");
                    error = acomba.OpenCompany(path_executable, acomba_data_path);
                    if (error == 0)
                    {
                        LOG.Debug("Calling OpenCompany completed");
                        acomba_password = WebConfigurationManager.AppSettings["Password"].ToString();
                        user.PKey_UsNumber = WebConfigurationManager.AppSettings["Username"].ToString();
                        // The lookup uses the PKey_UsNumber set on the previous line; on success
                        // the found record's Key_UsCardPos is what LogCurrentUser receives.
                        error = user.FindKey(1, true);
                        if (error == 0)
                        {
                            error = acomba.LogCurrentUser(user.Key_UsCardPos, acomba_password);
                            if (error != 0)
                            {
                                ConfigurationManager.AppSettings["State"] = "Login failed : " + error + " " + acomba.GetErrorMessage(error) + ".";
                            }
                            // Logged after the attempt whether or not LogCurrentUser succeeded;
                            // only State shows whether the user was logged in.
                            LOG.Debug("Login completed");
                        }
                        else
                        {
                            ConfigurationManager.AppSettings["State"] = "Login => " + error + " " + acomba.GetErrorMessage(error) + ".";
                        }

                    }
                    else
                    {
                        ConfigurationManager.AppSettings["State"] = error + " " + acomba.GetErrorMessage(error) + ".";
                    }
                }
                else
                {
                    ConfigurationManager.AppSettings["State"] = "Erreur d'ouverture de la compagnie. " + acomba.GetErrorMessage(exist);
                }


            }
            else
            {
                ConfigurationManager.AppSettings["State"] = acomba.GetErrorMessage(error) + ".";
            }

            // Every failure path except the missing folder reaches this point, so each failure is
            // logged once.
            if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings["State"]))
                LOG.Error(ConfigurationManager.AppSettings["State"]);
        }

        /// <summary>
        /// Does nothing when no one is logged in. Afterwards acomba is null, so any code that reads
        /// Global.acomba needs a new Login first.
        /// </summary>
        public static void Logout()
        {
            LOG.Info("Logout");
            if (acomba != null)
            {
                // Close current company
                acomba.CloseCompany();

                // Free memory
                acomba = null;
            }
        }

        public static string GetErrorMessage(int error)
        {
            // This local hides the static field, so the lookup uses a fresh engine object and does
            // not depend on an open company.
            AcoSDK.AcombaX acomba = new AcoSDK.AcombaX();

            return acomba.GetErrorMessage(error);
        }

        public static string GetExecutablePath()
        {
            // With ExecPath "C:\Aco" this tries "C:\Aco\acomba.exe" first, then
            // "C:\Aco\construction.exe", and throws if neither file exists.
            string executable = string.Format("{0}\\acomba.exe", WebConfigurationManager.AppSettings["ExecPath"]);

            LOG.Debug(executable);

            // Does that file exist?
            if (System.IO.File.Exists(executable)) return executable;

            executable = string.Format("{0}\\construction.exe", WebConfigurationManager.AppSettings["ExecPath"]);

            // Does that file exist?
            if (System.IO.File.Exists(executable)) return executable;

            throw new Exception("Unable to find full executable name");
        }
    }
}
