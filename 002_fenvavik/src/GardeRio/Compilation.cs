using System.IO;
using FoxBurnerNet;

namespace GardeRio
{
    /// <summary>
    /// The file tree of the disc to burn, kept in the burner's project. Disc paths are written
    /// with backslashes from the root "\".
    /// </summary>
    public class Compilation
    {
        private Burner MCDB;
        private string nameCD = "";
        private string pathCompilacion = "";

        public Compilation(Burner mcdb)
        {
            MCDB = mcdb;
        }

        /// <summary>
        /// Label of the disc.
        /// </summary>
        public string NameCD
        {
            get { return nameCD; }
            set { nameCD = value; }
        }

        /// <summary>
        /// Folder the compilation was made from.
        /// </summary>
        public string PathCompilacion
        {
            get { return pathCompilacion; }
            set { pathCompilacion = value; }
        }

        /// <summary>
        /// Empties the disc's file tree.
        /// </summary>
        public void NewCompilation()
        {
            MCDB.ClearAll();
        }

        /// <summary>
        /// Makes the empty folder name in the disc folder parentDiscPath.
        /// </summary>
        public void CreateDir(string name, string parentDiscPath)
        {
            MCDB.CreateFolder(parentDiscPath, name);
        }

        /// <summary>
        /// Adds the files to the disc folder discPath.
        /// </summary>
        public void AddFiles(string discPath, string[] sourceFiles)
        {
            foreach (string file in sourceFiles)
            {
                AddFile(file, discPath);
            }
        }

        /// <summary>
        /// Adds one file, by its name, to the disc folder discPath.
        /// </summary>
        public void AddFile(string sourceFile, string discPath)
        {
            MCDB.AddFile(sourceFile, discPath, "", false, Burner.SavePathOption.BS_DONT_SAVE_PATH);
        }
    }
}
