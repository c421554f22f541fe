/*
 * Extracts the entries of a zip archive into a destination folder, creating folders as needed and
 * overwriting existing files, while skipping any entry whose resolved path falls outside the
 * destination.
 */
using System;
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
            string pathDestinoFull = Path.GetFullPath(pathDestino);
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    // GetFullPath collapses '..' segments, so with destination C:\SolreDor\ an
                    // entry named ../fora.txt resolves to C:\fora.txt and fails the prefix test
                    // below.
                    string pathEntry = Path.GetFullPath(Path.Combine(pathDestino, entry.FullName));
                    //entrada que sai da pasta de destino: ignorar
                    if (!pathEntry.StartsWith(pathDestinoFull, StringComparison.Ordinal))
                    {
                        continue;
                    }
                    //entrada sem nome: pasta
                    if (entry.Name.Equals(""))
                    {
                        // Folder entries such as js/ have an empty Name and only create the
                        // folder.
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
