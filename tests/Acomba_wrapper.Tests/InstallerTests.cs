/*
 * Checks how the installer writes its setup parameters into a Web.config that each test builds in
 * its own temporary folder. WriteWebConfig seeds the listed keys with the value "avant", Install
 * runs InstallerClass with the given parameters plus an assembly path under that folder's bin, and
 * Value reads a key back, or null when it is absent.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Acomba_wrapper;
using Xunit;

/// <summary>
/// The installer host's part: an InstallContext with the setup parameters, and a Web.config in the
/// folder above the assembly's. The code splits the paths on backslashes, so they are written
/// Windows-style; MONO_IOMAP=all (the README's test command) lets Mono open them.
/// </summary>
public class InstallerTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder, which Dispose
    /// removes with everything in it.
    /// </summary>
    private readonly string root = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        Directory.Delete(root, true);
    }

    private string WriteWebConfig(params string[] keys)
    {
        Directory.CreateDirectory(Path.Combine(root, "site"));
        string webConfig = root + "\\site\\Web.config";
        new XDocument(new XElement("configuration", new XElement("appSettings",
            keys.Select(k => new XElement("add", new XAttribute("key", k), new XAttribute("value", "avant")))))).Save(webConfig);
        return webConfig;
    }

    /// <summary>
    /// Mono's InstallContext lowercases the values of a command line, so the parameters are set one
    /// by one, as name=value.
    /// </summary>
    private void Install(params string[] parameters)
    {
        InstallerClass installer = new InstallerClass();
        installer.Context = new InstallContext();
        foreach (string parameter in parameters.Concat(new[] { "assemblypath=" + root + "\\site\\bin\\Acomba_wrapper.dll" }))
            installer.Context.Parameters[parameter.Split('=')[0]] = parameter.Substring(parameter.IndexOf('=') + 1);
        installer.Install(new Hashtable());
    }

    private static string Value(string webConfig, string key)
    {
        // Null when the key is absent; a key written twice makes SingleOrDefault throw.
        XElement add = XDocument.Load(webConfig).Descendants("add").SingleOrDefault(e => (string)e.Attribute("key") == key);
        return add == null ? null : (string)add.Attribute("value");
    }

    [Fact]
    public void InstallWritesTheSetupParametersIntoWebConfigWithDoubledBackslashes()
    {
        string webConfig = WriteWebConfig("State", "Username", "Password", "DataPath", "ExecPath");

        Install(@"dataPath=C:\Compta\Data\Demo", @"execPath=C:\Program Files\Compta\", "username=ventes", "password=secret");

        // State was not passed and keeps "avant"; DataPath gains a trailing backslash, while
        // ExecPath already ends with one and gains none.
        Assert.Equal(new[] { "avant", "ventes", "secret", @"C:\\Compta\\Data\\Demo\\", @"C:\\Program Files\\Compta\\" },
            new[] { "State", "Username", "Password", "DataPath", "ExecPath" }.Select(k => Value(webConfig, k)));

        // Reinstalling overwrites the same file; the UNC prefix's two backslashes become four.
        Install(@"dataPath=\\serveur\Compta\Data", @"execPath=\\serveur\Compta", "username=ventes", "password=secret");
        Assert.Equal(@"\\\\serveur\\Compta\\Data\\", Value(webConfig, "DataPath"));
        Assert.Equal(@"\\\\serveur\\Compta\\", Value(webConfig, "ExecPath"));
    }

    [Fact]
    public void InstallCreatesNoAbsentKeyAndWrapsAMissingPath()
    {
        string webConfig = WriteWebConfig("Username", "DataPath");

        Install(@"dataPath=D:\Data", @"execPath=D:\App", "username=admin", "password=demo");
        Assert.Equal(@"D:\\Data\\", Value(webConfig, "DataPath"));
        // Keys missing from Web.config stay missing even though their parameters were given.
        Assert.Null(Value(webConfig, "Password"));
        Assert.Null(Value(webConfig, "ExecPath"));

        // Without execPath and password, Install throws a plain Exception carrying the
        // NullReferenceException text.
        Exception missing = Assert.Throws<Exception>(() => Install(@"dataPath=D:\Data", "username=admin"));
        Assert.StartsWith("Erreur : System.NullReferenceException", missing.Message);
    }
}
