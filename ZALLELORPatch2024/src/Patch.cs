/*
 * Holds the two add-in targets and drives them in order. A caller first sets each target's
 * manifest location, either from a given folder or from the registry. LaunchPatchs then runs the
 * per-target steps. FindPathInRegistry also narrows the list to the targets it found, so only
 * detected add-ins are patched.
 */
using System;
using System.Linq;

namespace ZALLELOR.Patch2024
{
    class Patch
    {
        const string WORD_DLL = @"Zenrevio Office Word.dll";
        const string EXCEL_DLL = @"Zenrevio Office Excel.dll";
        const string REGISTRY_WORD = @"SOFTWARE\Microsoft\Office\Word\Addins\Zenrevio Office Word";
        const string REGISTRY_EXCEL = @"SOFTWARE\Microsoft\Office\Excel\Addins\Zenrevio Office Excel";

        /// <summary>
        /// Starts with both targets; FindPathInRegistry replaces it with the subset whose registry
        /// lookup succeeded.
        /// </summary>
        PatchOne[] _toPatchs;
        PatchOne _word = new PatchOne(WORD_DLL, REGISTRY_WORD);
        PatchOne _excel = new PatchOne(EXCEL_DLL, REGISTRY_EXCEL);

        public Patch()
        {
            _toPatchs = new[] { _word, _excel };
        }

        public bool FindPathInRegistry()
        {
            Console.WriteLine("Recherche de l'installation de MOF dans le registre");

            _toPatchs = _toPatchs.Where(p =>
            {
                return p.ReadRegistry();
            }).ToArray();

            if (_toPatchs.Length == 0)
            {
                Console.WriteLine("Aucune installation de MOF détecté");
                return false;
            }
            return true;
        }

        public bool SetStaticPath(string path)
        {
            Console.WriteLine($"Utilisation du chemin passé en paramètre : '{path}' ");
            foreach (var toPatch in _toPatchs)
            {
                toPatch.SetStaticPath(path);
            }
            return true;
        }

        public void LaunchPatchs()
        {
            foreach (var toPatch in _toPatchs)
            {
                Console.WriteLine(System.IO.Path.GetFileNameWithoutExtension(toPatch.AssemblyName));
                // The && chain stops at the first step that returns false, so each step can rely
                // on the state the previous one set (FolderPath, then Version). A failure on one
                // target still lets the loop go on to the next.
                if (toPatch.CleanPath() &&
                    toPatch.FindVersion() &&
                    toPatch.DoPatch() &&
                    toPatch.DoLog4netPatch())
                {
                    Console.WriteLine("Terminé");
                }
            }
        }
    }
}
