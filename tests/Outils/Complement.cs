using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Office.Tools.Ribbon;
using OfficeHost;
using ZALLELOR.MOFDll;

namespace Tests
{
    /// <summary>
    /// An add-in, known by its ribbon's type, started in the launcher (stubs/OfficeHost) on a
    /// document as Office starts it; its ribbon's controls by name, clicked or filled in.
    /// </summary>
    internal class Complement<R> : IDisposable where R : RibbonBase
    {
        public Host Host;
        public R Ruban;

        public Complement<R> Ouvre(string document)
        {
            Host = Host.Start(typeof(R).Assembly.Location, document);
            Ruban = (R)Host.Ribbons.Single();
            return this;
        }

        public T Controle<T>(string nom) where T : RibbonControl
            => Ruban.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().Single(c => c.Name == nom);

        public RibbonGroup Groupe(string nom) => Ruban.Tabs.SelectMany(t => t.Groups).Single(g => g.Name == nom);

        public RibbonTab Onglet(string nom) => Ruban.Tabs.Single(t => t.Name == nom);

        public void Clic(string bouton) => Host.Click(Controle<RibbonControl>(bouton));

        public void Saisit(string champ, string texte) => Host.Enter(Controle<RibbonControl>(champ), texte);

        /// <summary>A custom property of the open workbook or document, null if it has none of that name.</summary>
        public string Propriete(string nom)
        {
            dynamic document = Host.Excel != null ? (object)Host.Excel.ActiveWorkbook : Host.Word.ActiveDocument;
            return ((IEnumerable)document.CustomDocumentProperties).Cast<dynamic>().Where(p => p.Name == nom).Select(p => (string)p.Value).SingleOrDefault();
        }

        public void Dispose() => Host?.Shutdown();
    }

    /// <summary>
    /// The stand-ins a job reaches outside the program, each test with its own: the web-service
    /// stand-in's folder, the browser and viewer stand-in (stubs/browser) on PATH as the README's
    /// start command puts it, and a new settings store.
    /// </summary>
    internal static class Doublures
    {
        public static string Service, Navigateur;

        public static void Prepare()
        {
            TestEnv.Init();
            File.Delete(Path.Combine(Parametres.GetParametrePath(), "Parametres.dll"));
            Service = TestEnv.NewFolder("service");
            Environment.SetEnvironmentVariable("ZENREVIO_SERVICE_DIR", Service);
            Navigateur = Path.Combine(TestEnv.NewFolder("navigateur"), "ouverts.log");
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", Navigateur);
            string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "browser"));
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.Split(Path.PathSeparator).Contains(stub))
                Environment.SetEnvironmentVariable("PATH", stub + Path.PathSeparator + path);
        }

        /// <summary>The folders where the service stand-in kept one operation's records (request.xml and files), in their order.</summary>
        public static string[] Envois(string operation)
        {
            string dossier = Path.Combine(Service, operation);
            return Directory.Exists(dossier) ? Directory.GetDirectories(dossier).OrderBy(d => d).ToArray() : new string[0];
        }

        /// <summary>The requests of one operation's records.</summary>
        public static string[] Requetes(string operation)
            => Envois(operation).Select(d => File.ReadAllText(Path.Combine(d, "request.xml"))).ToArray();

        /// <summary>An installer on this machine, as the service names one: a script that leaves the mark when it runs.</summary>
        public static string Installeur(out string marque)
        {
            string dossier = TestEnv.NewFolder("installeur");
            marque = Path.Combine(dossier, "installe.txt");
            string script = Path.Combine(dossier, "setup.sh");
            File.WriteAllText(script, "#!/bin/sh\necho ok > '" + marque + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            return script;
        }

        /// <summary>What the browser or viewer stand-in was asked to open (it runs on its own, so it is awaited).</summary>
        public static string[] Ouverts()
        {
            for (int i = 0; i < 100 && !File.Exists(Navigateur); i++)
                Thread.Sleep(100);
            return File.Exists(Navigateur) ? File.ReadAllLines(Navigateur) : new string[0];
        }
    }
}
