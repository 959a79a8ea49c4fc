/*
 * Runs the patch tool as a separate mono process against throwaway install folders and a
 * file-based registry, then checks its console output and the files it leaves behind. The
 * constructor gives each test its own copy of the executable, its own registry folders and its own
 * HOME. The helpers then build add-in folders holding a compiled DLL of a chosen file version, put
 * patch files beside the executable under a version folder, or write Manifest values into a
 * registry store. Run then launches the tool with both stores pointed at those folders. The check
 * test relies on the Word add-in's messages coming before the Excel add-in's.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Patch
{
    public class PatchToolTests
    {
        /// <summary>
        /// Add-in folder and DLL base names: Install and PatchFiles use them as folder names, and
        /// the output checks search for them.
        /// </summary>
        const string Word = "Zenrevio Office Word";
        const string Excel = "Zenrevio Office Excel";
        /// <summary>
        /// Registry keys whose Manifest value points to the add-in folder; SetManifest writes them
        /// into the user or machine store.
        /// </summary>
        const string WordKey = @"SOFTWARE\Microsoft\Office\Word\Addins\Zenrevio Office Word";
        const string ExcelKey = @"SOFTWARE\Microsoft\Office\Excel\Addins\Zenrevio Office Excel";
        /// <summary>
        /// Expected in a config that had no runtime section once the tool has added one; the test
        /// only searches for this text.
        /// </summary>
        const string Marker = "<!--PATCH v2018-1285-->";

        readonly string _exeDir;
        readonly string _exe;
        // Mono emulates the registry with files: LocalMachine under MONO_REGISTRY_PATH, CurrentUser
        // under $HOME/.mono/registry. The tool runs with both pointed at this test's folders.
        readonly string _machineStore;
        readonly string _home;

        public PatchToolTests()
        {
            TestEnv.Init();
            _machineStore = TestEnv.NewFolder("machine-registry");
            _home = TestEnv.NewFolder("home");
            // The tool looks for its patch folders beside its own executable, so each test runs a
            // private copy of it.
            _exeDir = TestEnv.NewFolder("patchtool");
            // A fresh copy on each construction, so PatchFiles can add version folders beside it
            // without touching other tests.
            _exe = Path.Combine(_exeDir, "ZALLELORPatch2024.exe");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZALLELORPatch2024.exe"), _exe);
        }

        /// <summary>
        /// Writes a value in the file store's layout: the key path, lower-cased with backslashes
        /// turned into slashes, becomes a folder holding values.xml. For example
        /// SOFTWARE\Microsoft\Office\Word\... becomes software/microsoft/office/word/... under
        /// LocalMachine or CurrentUser.
        /// </summary>
        void SetManifest(bool machine, string key, string manifest)
        {
            var store = machine ? Path.Combine(_machineStore, "LocalMachine")
                                : Path.Combine(_home, ".mono", "registry", "CurrentUser");
            var dir = Path.Combine(store, key.ToLowerInvariant().Replace('\\', '/'));
            Directory.CreateDirectory(dir);
            // Escape keeps characters such as & or < in a path from breaking the XML.
            File.WriteAllText(Path.Combine(dir, "values.xml"),
                "<values>\n<value name=\"Manifest\"\ntype=\"string\">" + System.Security.SecurityElement.Escape(manifest) + "</value>\n</values>");
        }

        /// <summary>An installed add-in folder: the DLL with the given file version and its .config.</summary>
        static string Install(string baseDir, string addin, string version, string config)
        {
            var dir = Path.Combine(baseDir, addin);
            Directory.CreateDirectory(dir);
            using (var provider = new Microsoft.CSharp.CSharpCodeProvider())
            {
                // Compiles an assembly that carries only an AssemblyFileVersion attribute, so the
                // tool sees a real DLL with the given file version; default CompilerParameters
                // produce a library, not an executable.
                var result = provider.CompileAssemblyFromSource(
                    new CompilerParameters { OutputAssembly = Path.Combine(dir, addin + ".dll") },
                    "[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")] class Stamp {}");
                Assert.False(result.Errors.HasErrors);
            }
            File.WriteAllText(Path.Combine(dir, addin + ".dll.config"), config);
            return dir;
        }

        void PatchFiles(string version, string addin, string content)
        {
            var dir = Path.Combine(_exeDir, version, addin);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Patched.txt"), content);
        }

        string Run(params string[] args)
        {
            // Each argument is wrapped in double quotes, so paths with spaces stay single
            // arguments.
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { "\"" + _exe + "\"" }.Concat(args.Select(a => "\"" + a + "\""))))
            {
                // Redirecting the streams requires UseShellExecute to be false.
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
            };
            // Both variables apply only to the child process, so the test runner's own registry
            // and home are not touched.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = _machineStore;
            start.EnvironmentVariables["HOME"] = _home;
            using (var process = Process.Start(start))
            {
                // The output is read to the end before waiting, because waiting first could block
                // once the tool fills the pipe buffer. WaitForExit returns false after 60 seconds,
                // which fails the test instead of letting it hang.
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        /// <summary>
        /// The first config already has an assemblyBinding section for the redirect to go into; the
        /// second has no runtime section at all.
        /// </summary>
        const string ConfigWithBinding =
            "<configuration><runtime><assemblyBinding xmlns=\"urn:schemas-microsoft-com:asm.v1\"></assemblyBinding></runtime></configuration>";
        const string ConfigWithoutRuntime = "<configuration></configuration>";

        [Fact]
        public void PathArgument_PatchesBothAddins_AndSecondRunLeavesConfigAlone()
        {
            var root = TestEnv.NewFolder("install");
            var word = Install(root, Word, "2.4.3.0", ConfigWithBinding);
            var excel = Install(root, Excel, "3.0.1.0", ConfigWithoutRuntime);
            PatchFiles("v24", Word, "word 2.4");
            PatchFiles("v30", Excel, "excel 3.0");

            // silent suppresses the closing key prompt, as WithoutSilent_TheToolWaitsForAKey
            // checks.
            var output = Run("-path=" + root, "silent");

            Assert.Contains("Utilisation du chemin passé en paramètre", output);
            // One Terminé line per add-in; Trim drops the carriage return that splitting on
            // newline alone leaves behind.
            Assert.Equal(2, output.Split('\n').Count(l => l.Trim() == "Terminé"));
            Assert.Equal("word 2.4", File.ReadAllText(Path.Combine(word, "Patched.txt")));
            Assert.Equal("excel 3.0", File.ReadAllText(Path.Combine(excel, "Patched.txt")));
            var wordConfig = File.ReadAllText(Path.Combine(word, Word + ".dll.config"));
            var excelConfig = File.ReadAllText(Path.Combine(excel, Excel + ".dll.config"));
            // The redirect goes into the existing assemblyBinding, or into a new runtime section.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(wordConfig, "<assemblyBinding"));
            // The spacing around = must match the tool's output exactly.
            Assert.Contains("newVersion = \"2.0.15.0\"", wordConfig);
            Assert.Contains("<runtime>", excelConfig);
            Assert.Contains(Marker, excelConfig);

            // A second run over the same folders must detect the earlier patch and leave the Word
            // config exactly as the first run wrote it.
            var again = Run("-path=" + root, "silent");

            Assert.Contains("patch log4net déjà appliqué", again);
            Assert.Equal(wordConfig, File.ReadAllText(Path.Combine(word, Word + ".dll.config")));
        }

        [Fact]
        public void Registry_MachineKeyWinsOverUserKey_AndUserKeyIsTheFallback()
        {
            var machineRoot = TestEnv.NewFolder("machine-install");
            var userRoot = TestEnv.NewFolder("user-install");
            // Word is installed under both roots but Excel only under the user root, so one run
            // checks both the precedence and the fallback.
            var machineWord = Install(machineRoot, Word, "2.3.0.0", ConfigWithBinding);
            var userWord = Install(userRoot, Word, "2.3.0.0", ConfigWithBinding);
            var userExcel = Install(userRoot, Excel, "2.3.0.0", ConfigWithBinding);
            PatchFiles("v23", Word, "word");
            PatchFiles("v23", Excel, "excel");
            // The Manifest value is a URI-like string: %20 is unescaped and the "|vstolocal"
            // suffix dropped before the folder is taken.
            string Manifest(string root, string addin) =>
                Path.Combine(root, addin).Replace(" ", "%20") + "/AddIn.vsto|vstolocal";
            // Both stores name a Word folder; only the machine one may be patched.
            SetManifest(true, WordKey, Manifest(machineRoot, Word));
            SetManifest(false, WordKey, Manifest(userRoot, Word));
            SetManifest(false, ExcelKey, Manifest(userRoot, Excel));

            var output = Run("silent");

            Assert.Contains("Recherche de l'installation de MOF dans le registre", output);
            // The tool's output is the failure message, so a miss shows what it printed.
            Assert.True(File.Exists(Path.Combine(machineWord, "Patched.txt")), output);
            Assert.False(File.Exists(Path.Combine(userWord, "Patched.txt")));
            Assert.True(File.Exists(Path.Combine(userExcel, "Patched.txt")));
        }

        [Fact]
        public void Registry_WithoutAnyKey_ReportsNoInstallation()
        {
            // The constructor's registry folders are empty, so neither key exists.
            var output = Run("silent");

            Assert.Contains("Aucune installation de MOF détecté", output);
            Assert.DoesNotContain("Terminé", output);
        }

        [Theory]
        [InlineData("no folder", "n'existe pas")]
        [InlineData("no dll", "ne contient pas l'installation")]
        [InlineData("1.9.0.0", "Version de zenrevio office incompatible")]
        [InlineData("2.4.0.0", "Fichiers de patch introuvables")]
        public void EachCheckStopsTheAddinWithItsMessage(string situation, string message)
        {
            var root = TestEnv.NewFolder("checks");
            if (situation == "no dll")
            {
                Directory.CreateDirectory(Path.Combine(root, Word));
            }
            else if (situation != "no folder")
            {
                // A version the tool knows but no patch folder beside the executable.
                Install(root, Word, situation, ConfigWithBinding);
            }

            var output = Run("-path=" + root, "silent");

            // Keeps only the text from the first mention of Word up to the next mention of Excel,
            // so the Excel add-in's messages cannot satisfy or fail the checks; if either name is
            // missing, IndexOf returns -1 and Substring throws.
            var wordPart = output.Substring(output.IndexOf(Word, StringComparison.Ordinal));
            wordPart = wordPart.Substring(0, wordPart.IndexOf(Excel, StringComparison.Ordinal));
            Assert.Contains(message, wordPart);
            Assert.DoesNotContain("Terminé", wordPart);
        }

        [Fact]
        public void WithoutSilent_TheToolWaitsForAKey()
        {
            var root = TestEnv.NewFolder("wait");

            var output = Run("-path=" + root);

            // Without silent, the tool must still exit within Run's 60 seconds after printing the
            // prompt; its standard input is redirected and nothing is written to it.
            Assert.True(output.Contains("Appuyer sur une touche pour quitter"), output);
            Assert.DoesNotContain("Appuyer sur une touche", Run("-path=" + root, "silent"));
        }
    }
}
