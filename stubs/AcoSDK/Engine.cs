// Stand-in for the accounting engine's SDK (see README): not the engine. It opens the company
// file of a data folder and keeps it in memory for the life of the process.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace AcoSDK
{
    /// <summary>
    /// Status codes the stand-in returns; 0, 7 and 10 are the engine's own.
    /// </summary>
    public static class Status
    {
        public const int Success = 0;
        public const int NumberAlreadyUsed = 7;
        public const int NotFound = 10;
        public const int NoCompany = 20;
        public const int WrongPassword = 21;
        public const int WrongVersion = 22;
        public const int DepositExceeded = 23;
    }

    /// <summary>
    /// The open company: one array of cards a card file, read from Company.json in the data folder
    /// the first time that folder is opened.
    /// </summary>
    public static class Company
    {
        public const string FileName = "Company.json";

        private static readonly Dictionary<string, JObject> loaded = new Dictionary<string, JObject>();
        private static JObject open;

        public static string PathIn(string dataPath)
        {
            return Path.Combine(dataPath, FileName);
        }

        public static void Open(string dataPath)
        {
            string path = Path.GetFullPath(PathIn(dataPath));
            if (!loaded.ContainsKey(path))
                loaded[path] = JObject.Parse(File.ReadAllText(path));
            open = loaded[path];
        }

        public static void Close()
        {
            open = null;
        }

        /// <summary>
        /// The cards of a file, or null when no company is open.
        /// </summary>
        public static JArray Cards(string file)
        {
            if (open == null)
                return null;
            if (!(open[file] is JArray))
                open[file] = new JArray();
            return (JArray)open[file];
        }

        /// <summary>
        /// Card cardPos of a file, or null when no company is open or no card stands there.
        /// </summary>
        public static JObject Card(string file, int cardPos)
        {
            JArray cards = Cards(file);
            return cards != null && cardPos >= 1 && cardPos <= cards.Count ? (JObject)cards[cardPos - 1] : null;
        }
    }

    public class AcoSDKX
    {
        public int VaVersionSDK
        {
            get { return 33; }
        }

        public int Start(int version)
        {
            return version <= VaVersionSDK ? Status.Success : Status.WrongVersion;
        }
    }

    public class AcombaX
    {
        public int CompanyExists(string dataPath)
        {
            return File.Exists(Company.PathIn(dataPath)) ? 1 : 0;
        }

        public int OpenCompany(string execPath, string dataPath)
        {
            if (CompanyExists(dataPath) == 0)
                return Status.NotFound;
            Company.Open(dataPath);
            return Status.Success;
        }

        public int LogCurrentUser(int userCardPos, string password)
        {
            JObject user = Company.Card("User", userCardPos);
            if (user == null)
                return Company.Cards("User") == null ? Status.NoCompany : Status.NotFound;
            return (string)user["UsPassword"] == password ? Status.Success : Status.WrongPassword;
        }

        public int CloseCompany()
        {
            Company.Close();
            return Status.Success;
        }

        public string GetErrorMessage(int error)
        {
            switch (error)
            {
                case Status.Success: return "Opération réussie";
                case Status.NumberAlreadyUsed: return "Numéro déjà utilisé";
                case Status.NotFound: return "Fiche introuvable";
                case Status.NoCompany: return "Aucune compagnie ouverte";
                case Status.WrongPassword: return "Mot de passe invalide";
                case Status.WrongVersion: return "Version du SDK non supportée";
                case Status.DepositExceeded: return "Montant supérieur au solde du dépôt";
                default: return "Erreur " + error;
            }
        }
    }

    public class User : CardFile
    {
        public User() : base("User", 1, "UsNumber") { }

        public string PKey_UsNumber { get => GetKey<string>(); set => SetKey(value); }

        public int Key_UsCardPos => KeyCardPos;
    }
}
