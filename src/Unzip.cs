using System.IO;
using System.IO.Compression;

namespace SolreDor.Internals
{
    class Unzip
    {
        string zipPath;

        public Unzip(string zipPath)
        {
            this.zipPath = zipPath;
        }
        public void ExtractToDirectory(string pathDestino)
        {
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string pathEntry = Path.Combine(pathDestino, entry.FullName);
                    //entrada sem nome: pasta
                    if (entry.Name.Equals(""))
                    {
                        Directory.CreateDirectory(pathEntry);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(pathEntry));
                    entry.ExtractToFile(pathEntry, true);
                }
            }
        }//fim - metodo ExtractToDirectory
    }
}
