/*
 * Runs at install time and writes the engine settings the web service reads into its Web.config.
 * Install takes dataPath, execPath, username and password from the installer's context parameters,
 * doubles every path separator in the two paths, and finds Web.config two levels up from the
 * installed assembly. It then overwrites the values of the matching appSettings entries and saves
 * the file. Any failure is rethrown as a single exception carrying the original as text.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Collections;
using System.ComponentModel;
using System.Xml;

namespace Acomba_wrapper
{
    [RunInstaller(true)]
    public class InstallerClass : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;

        public InstallerClass()
        {
        }

        /// <summary>
        /// Calls base.Install before touching Web.config. A missing dataPath, execPath or
        /// assemblypath parameter makes Split throw, and the catch below rewraps that.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            try
            {
                base.Install(stateSaver);
                string acomba_data_path = Context.Parameters["dataPath"];
                string path_executable = Context.Parameters["execPath"];
                string username = Context.Parameters["username"];
                string password = Context.Parameters["password"];

                string dataAcomba = "";
                string execAcomba = "";

                // Rebuilds the path with every separator doubled, plus a doubled separator at the
                // end. Empty segments add no separator, so C:\Data\ becomes C:\\Data\\, but the
                // leading ones keep theirs, so a share \\server\Data becomes \\\\server\\Data\\.
                foreach (string param in acomba_data_path.Split(new char[] { '\\' }))
                {
                    // A separator is added when the segment and the text built so far are both
                    // empty, as with leading separators, or both non-empty, as between segments,
                    // so the first real segment gets none.
                    if (param.Equals("") == dataAcomba.Trim('\\').Equals(""))
                        dataAcomba += "\\\\";

                    dataAcomba += param;
                }
                dataAcomba += "\\\\";

                // Follows the same rules, so an execPath of C:\Acomba is stored as C:\\Acomba\\.
                foreach (string param in path_executable.Split(new char[] { '\\' }))
                {
                    if (param.Equals("") == execAcomba.Trim('\\').Equals(""))
                        execAcomba += "\\\\";

                    execAcomba += param;
                }
                execAcomba += "\\\\";

                string assemblypath = Context.Parameters["assemblypath"];

                string[] strTab = assemblypath.Split(new char[] { '\\' });

                assemblypath = "";

                // Drops the last two segments. For example, "C:\site\bin\Acomba_wrapper.dll"
                // splits into four parts, the loop keeps "C:" and "site", and the result is
                // "C:\site\", so the Web.config above bin is edited.
                for (int i = 0; i < strTab.Length - 2; i++)
                {
                    assemblypath += strTab[i] + "\\";
                }

                string webconfig = assemblypath + "Web.config";

                XmlDocument doc = new XmlDocument();
                // With no resolver, loading the file does not fetch any external DTD or entity it
                // refers to.
                doc.XmlResolver = null;
                doc.Load(webconfig);

                XmlNode configuration = null;
                // Only top-level nodes are searched, and if several match, the last one wins; the
                // appSettings search below works the same way.
                foreach (XmlNode child in doc.ChildNodes)
                    if (child.Name == "configuration")
                        configuration = child;

                if (configuration != null)
                {
                    XmlNode appsettings = null;
                    foreach (XmlNode child in configuration.ChildNodes)
                        if (child.Name == "appSettings")
                            appsettings = child;

                    if (appsettings != null)
                    {
                        // Only direct "add" children are changed, and their keys are compared
                        // case-sensitively. A key that is absent is not created, and an "add"
                        // without a key attribute throws.
                        foreach (XmlNode setting in appsettings.ChildNodes)
                        {
                            if (setting.Name == "add")
                            {
                                if (setting.Attributes["key"].Value.Equals("Username"))
                                    setting.Attributes["value"].Value = username;
                                else if (setting.Attributes["key"].Value.Equals("Password"))
                                    setting.Attributes["value"].Value = password;
                                else if (setting.Attributes["key"].Value.Equals("DataPath"))
                                    setting.Attributes["value"].Value = dataAcomba;
                                else if (setting.Attributes["key"].Value.Equals("ExecPath"))
                                    setting.Attributes["value"].Value = execAcomba;
                            }
                        }
                    }

                }

                // Saves even when no configuration or appSettings node was found, and overwrites
                // the file in place.
                doc.Save(webconfig);
            }
            catch (Exception ex)
            {
                // The new exception has no inner exception, so the original type, message and
                // stack trace survive only in this message text.
                throw new Exception("Erreur : " + ex.ToString() + " the full path : " + ex.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }
    }
}
