/*
 * Shared helpers for HTTP downloads, local files, a connectivity check, app settings and a log
 * file under the content folder. syncHttp mirrors a server's HTML folder listing into a local
 * folder by recursing into subfolders and handing each file to downloadHttpFile, which skips files
 * whose size and modification time already match. log serializes its appends with a lock so
 * several threads can share one log file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SolreDor
{
    class Util
    {
        static object lockLog = new object();

        public static string getUrlContent(string url)
        {
            try
            {
                return new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url);
            }
            catch (Exception ee)
            {
                log("Falha ao acessar: " + url + "\n" + ee.Message);
                // A failed request and an empty response both give an empty string, so callers
                // cannot tell them apart.
                return "";
            }
        }
        public static string getFileContent(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception ee)
            {
                // A missing or unreadable file gives an empty string, and unlike getUrlContent
                // nothing is logged.
                return "";
            }
        }
        public static void writeInFile(string path, string content)
        {
            createParentFolder(path);
            File.WriteAllText(path, content);
        }
        //baixa o arquivo se o local nao tiver o mesmo tamanho e data de modificacao
        public static bool downloadHttpFile(string url, string path, long size, DateTime modified)
        {
            // Example: a local 4-byte file stamped with the server's time is skipped when size is
            // 4 and modified is that same instant; comparing in UTC makes a local or a UTC
            // modified match alike.
            if (File.Exists(path) && new FileInfo(path).Length == size &&
                File.GetLastWriteTimeUtc(path) == modified.ToUniversalTime())
            {
                return true;
            }
            try
            {
                createParentFolder(path);
                new WebClient().DownloadFile(url, path);
                // Stamping the server's time is what lets the next call with the same size and
                // date skip the download.
                File.SetLastWriteTimeUtc(path, modified.ToUniversalTime());
                return true;
            }
            catch (Exception ee)
            {
                log("Falha ao realizar o download: " + url + "\n" + ee.Message);
                return false;
            }
        }//fim - metodo downloadHttpFile
        //espelha a pasta http (listagem de pastas do servidor) na pasta local
        public static void syncHttp(string baseUrl, string remotePath, string localPath, bool removeFiles)
        {
            string url = baseUrl + remotePath;
            if (!url.EndsWith("/"))
            {
                url += "/";
            }
            string listing = new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url);
            List<string> localNames = new List<string>();

            foreach (Match link in Regex.Matches(listing, "href=\"([^\"]+)\""))
            {
                string name = link.Groups[1].Value;
                // Example: href "logo%20novo.svg" gives local name "logo novo.svg", and folder
                // link "img/" gives "img"; the filter below tests the unescaped name, so
                // "%2E%2E%2Ffora.txt", which becomes "../fora.txt", is skipped.
                string localName = Uri.UnescapeDataString(name.TrimEnd('/'));
                //ignorar ordenacao, pasta pai e enderecos fora da pasta (ja sem os escapes)
                if (name.StartsWith("?") || name.StartsWith("/") || localName.StartsWith("..") || localName.IndexOfAny(new char[] { '/', '\\', ':' }) >= 0)
                {
                    continue;
                }
                string localItem = localPath.TrimEnd('\\', '/') + "\\" + localName;
                localNames.Add(localName);

                //pasta
                if (name.EndsWith("/"))
                {
                    // name ends with a slash here, so the child url also ends with one.
                    syncHttp(url, name, localItem, removeFiles);
                    continue;
                }
                // A HEAD request fetches only the Content-Length and Last-Modified that
                // downloadHttpFile compares against the local file.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url + name);
                request.Method = "HEAD";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    downloadHttpFile(url + name, localItem, response.ContentLength, response.LastModified);
                }
            }//fim - foreach links

            // Only names accepted from the listing are kept; with removeFiles, any other local
            // file or subfolder is deleted, subfolders together with their contents.
            if (removeFiles && Directory.Exists(localPath))
            {
                foreach (string item in Directory.GetFiles(localPath).Concat(Directory.GetDirectories(localPath)))
                {
                    if (!localNames.Contains(item.Split('\\', '/').Last()))
                    {
                        if (File.Exists(item))
                        {
                            File.Delete(item);
                        }
                        else
                        {
                            Directory.Delete(item, true);
                        }
                    }
                }
            }
        }//fim - metodo syncHttp
        public static bool CheckNet()
        {
            try
            {
                // Any HTTP response counts, so a 404 gives true; only a failure with no response,
                // such as a refused connection, gives false.
                using (WebRequest.Create(Constants.urlServer).GetResponse())
                {
                    return true;
                }
            }
            catch (WebException ee)
            {
                //o servidor respondeu, mesmo que com erro
                return ee.Response != null;
            }
        }
        public static string getPreferences(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
        public static void log(string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message;
            string pathLog = Constants.pathContent + "logs\\solredor.log";
            Console.WriteLine(line);
            // The UI thread and both sync threads can log at the same time.
            lock (lockLog)
            {
                createParentFolder(pathLog);
                File.AppendAllText(pathLog, line + Environment.NewLine);
            }
        }
        public static void notification(string type, string message, int seconds)
        {
            log(type + ": " + message);
        }
        static void createParentFolder(string path)
        {
            // Cuts at the last \ or /, so C:\SolreDor\logs\solredor.log creates C:\SolreDor\logs;
            // a path with neither separator makes Substring throw.
            Directory.CreateDirectory(path.Substring(0, path.LastIndexOfAny(new char[] { '\\', '/' })));
        }
    }
}
