/*
 * Patches one add-in installation in steps that share state through its properties. A manifest
 * location, from the registry or from a given folder, becomes FolderPath. The installed DLL's file
 * version then picks a PatchVersion, and that version selects a folder of replacement files beside
 * this executable to copy over the install. Last, the install folder's .config files get a log4net
 * binding redirect. Each step reports on the console and returns false on failure, and the steps
 * must run in this order because each reads what the one before it wrote.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZALLELOR.Patch2024
{
    class PatchOne
    {
        /// <summary>
        /// Name of the registry value read under RegistryKey; its data becomes Manifest.
        /// </summary>
        const string REGISTRY_NAME = @"Manifest";
        public string RegistryKey { get; }
        public string Manifest { get; set; }
        public string FolderPath { get; set; }
        public string AssemblyName { get; }
        public string VersionString { get; set; }
        /// <summary>
        /// Stays Unknown until FindVersion matches a supported version prefix; DoPatch also uses
        /// its enum name as a patch subfolder name.
        /// </summary>
        public PatchVersion Version { get; set; }

        public PatchOne(string assemblyName, string registryKey)
        {
            AssemblyName = assemblyName;
            RegistryKey = registryKey;
            Version = PatchVersion.Unknown;
        }

        /// <summary>
        /// Looks in HKEY_LOCAL_MACHINE first and falls back to HKEY_CURRENT_USER whenever that
        /// gives null, whether from a missing key or value or from an access error. Returns true
        /// only when one of the two supplied a value.
        /// </summary>
        public bool ReadRegistry()
        {
            Manifest = ReadRegistry(Registry.LocalMachine);
            if (Manifest == null)
            {
                Manifest = ReadRegistry(Registry.CurrentUser);
            }
            if (Manifest == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the Manifest value under RegistryKey in the given hive. The result is null when
        /// the subkey or value is absent, because OpenSubKey returns null and the ?. chain carries
        /// it through. Any exception is printed and also becomes null.
        /// </summary>
        private string ReadRegistry(RegistryKey toRead)
        {
            string result = null;
            try
            {
                using (var registry = toRead.OpenSubKey(RegistryKey))
                {
                    result = registry?.GetValue(REGISTRY_NAME)?.ToString();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(" ! Accès au registre impossible, relancez en administrateur :");
                Console.WriteLine(" ! " + e.Message);
                return null;
            }
            return result;
        }


        public void SetStaticPath(string path)
        {
            var dllName = Path.GetFileNameWithoutExtension(AssemblyName);
            // With path "C:\MOF" and "Zenrevio Office Word.dll" this gives "C:\MOF\Zenrevio Office
            // Word\Zenrevio Office Word.dll", so CleanPath's GetDirectoryName yields the add-in
            // folder.
            Manifest = Path.Combine(path, dllName, AssemblyName);
        }

        /// <summary>
        /// Turns Manifest into the install folder and checks that the folder exists and holds
        /// AssemblyName. Manifest must already be set, since calling Replace on a null string
        /// throws.
        /// </summary>
        public bool CleanPath()
        {
            //"file:///C:/MOF/Desktop/Zenrevio%20Office%20Excel/ExcelAddIn.vsto|vstolocal"
            FolderPath = Manifest.Replace(@"file:///", string.Empty);
            // The scheme and the '|' are removed and then %20 is unescaped, so the sample gives
            // "C:/MOF/Desktop/Zenrevio Office ExcelExcelAddIn.vstovstolocal" before the last
            // segment is cut off; a plain path from SetStaticPath passes through unchanged.
            FolderPath = FolderPath.Replace(@"|", string.Empty);
            FolderPath = Uri.UnescapeDataString(FolderPath);
            // Drops the last segment, the manifest or DLL file name, leaving the folder.
            FolderPath = Path.GetDirectoryName(FolderPath);

            if (!Directory.Exists(FolderPath))
            {
                Console.WriteLine($" ! Le dossier d'installation '{FolderPath}' n'existe pas");
                return false;
            }

            if (!File.Exists(Path.Combine(FolderPath, AssemblyName)))
            {
                Console.WriteLine(" ! Ce dossier ne contient pas l'installation de zenrevio expert");
                return false;
            }
            Console.WriteLine($" - path {FolderPath}");
            return true;
        }

        public bool FindVersion()
        {
            var assemblyPath = Path.Combine(FolderPath, AssemblyName);
            if (!File.Exists(assemblyPath))
            {
                Console.WriteLine($" ! La détection de la version a échoué pour '{assemblyPath}'");
                return false;
            }

            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);
            VersionString = myFileVersionInfo.FileVersion;
            Console.WriteLine($" - version {VersionString}");

            // A DLL without a version resource yields a null or empty FileVersion.
            if (string.IsNullOrEmpty(VersionString))
            {
                Console.WriteLine($" ! Impossible de déterminer la version de zenrevio office, veuillez contacter votre service client au 0 800 00 00 00");
                return false;
            }

            if (VersionString.StartsWith("2.3"))
            {
                Version = PatchVersion.v23;
            }
            else if (VersionString.StartsWith("2.4"))
            {
                Version = PatchVersion.v24;
            }
            else if (VersionString.StartsWith("3.0"))
            {
                Version = PatchVersion.v30;
            }

            if (Version == PatchVersion.Unknown)
            {
                Console.WriteLine($" ! Version de zenrevio office incompatible avec la mise à jour, veuillez contacter votre service client au 0 800 00 00 00");
                return false;
            }

            return true;
        }

        public bool DoPatch()
        {
            // CodeBase is the running assembly's location as a URI. UriBuilder.Path is escaped, so
            // it is unescaped before taking the directory that holds the versioned patch folders.
            UriBuilder _uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            var patchPath = Path.GetDirectoryName(Uri.UnescapeDataString(_uri.Path));

            // The folder's last segment is taken as the add-in name, e.g. "...\Zenrevio Office
            // Word" gives the patch folder "<exe dir>\v24\Zenrevio Office Word"; the enum name
            // supplies the version segment.
            var dllName = Path.GetFileNameWithoutExtension(FolderPath);
            var patchFolder = Path.Combine(patchPath, Version.ToString(), dllName);

            if (!Directory.Exists(patchFolder))
            {
                Console.WriteLine($" ! Fichiers de patch introuvables dans {patchFolder}");
                return false;
            }

            // Only files directly inside the patch folder are taken; subfolders are not copied.
            var patchFiles = Directory.GetFiles(patchFolder);
            Console.WriteLine(string.Format(
                " - {0} fichiers à patcher",
                patchFiles.Length));

            foreach (var file in patchFiles)
            {
                var fileName = Path.GetFileName(file);
                try
                {
                    var dest = Path.Combine(FolderPath, fileName);
                    // Overwrites files already in the install folder. A failing copy returns at
                    // once, so files copied before it stay replaced and later ones are not tried.
                    File.Copy(file, dest, true);
                    Console.WriteLine($" - {fileName}");
                }
                catch (Exception e)
                {
                    Console.WriteLine($" ! La copy de {fileName} a échoué, relancez en administrateur :");
                    Console.WriteLine($" ! {e.Message}");
                    return false;
                }
            }
            return true;
        }

        public bool DoLog4netPatch()
        {
            DirectoryInfo d = new DirectoryInfo(FolderPath);
            FileInfo[] Files = d.GetFiles();

            // FileInfo.Extension includes the dot and == compares case-sensitively, so only names
            // ending exactly in ".config" qualify. Sorting by name fixes the order in which the
            // files are visited.
            foreach (FileInfo file in Files.Where(file => file.Extension == ".config").OrderBy(file => file.Name))
            {
                try
                {
                    string allText = System.IO.File.ReadAllText(file.FullName);
                    string newText = "";

                    // The marker comment keeps the edit from being applied twice. Finding it ends
                    // the whole method with true, so files later in name order are not visited.
                    if (allText.Contains("<!--PATCH v2018-1285-->"))
                    {
                        Console.WriteLine($" - patch log4net déjà appliqué");
                        return true;
                    }

                    // An existing assemblyBinding section gets the redirect inserted before its
                    // closing tag; Replace acts on every occurrence of that tag.
                    if (allText.Contains("</assemblyBinding>"))
                    {
                        newText = allText.Replace("</assemblyBinding>", 
                        @"<!--PATCH v2018-1285-->
                        <dependentAssembly>
                        <assemblyIdentity name = ""log4net"" publicKeyToken = ""669e0ddf0bb1aa2a"" culture = ""neutral"" />
                        <bindingRedirect oldVersion = ""0.0.0.0 - 2.0.15.0"" newVersion = ""2.0.15.0"" />
                        </dependentAssembly>
                        </assemblyBinding>");
                    }
                    else
                    {
                        // Otherwise a runtime section holding the redirect is added before the
                        // closing configuration tag. If neither closing tag is present, Replace
                        // finds nothing and the text is written back unchanged.
                        newText = allText.Replace("</configuration>",
                        @"<runtime>
                        <assemblyBinding xmlns = ""urn:schemas-microsoft-com:asm.v1"">
                            <!--PATCH v2018-1285-->
                            <dependentAssembly>
                                <assemblyIdentity name = ""log4net"" publicKeyToken = ""669e0ddf0bb1aa2a"" culture = ""neutral"" />
                                <bindingRedirect oldVersion = ""0.0.0.0 - 2.0.15.0"" newVersion = ""2.0.15.0"" />
                            </dependentAssembly>
                        </assemblyBinding>
                        </runtime>
                        </configuration>");
                    }
                    System.IO.File.WriteAllText(file.FullName, newText);
                    Console.WriteLine($" - {file.Name}");
                }
                catch (Exception e)
                {
                    Console.WriteLine($" ! Le patch log4net a échoué, relancez en administrateur :");
                    Console.WriteLine($" ! {e.Message}");
                    return false;
                }
            }
            return true;
        }
    }
}
