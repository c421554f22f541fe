/*
 * Tests the Util and Unzip calls that the player's FTP client makes, running them against the
 * shared HttpServer fixture. They cover installing the player from a zip, mirroring HTTP folder
 * listings, skipping unchanged downloads and the connectivity check.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;
using SolreDor.Internals;

namespace SolreDor.Tests
{
    //FtpClient tem um campo MainWindow (WPF) e o Mono nao carrega a classe: os testes passam
    //pelas mesmas chamadas de Util e Unzip que o FtpClient faz
    [Collection("servidor")]
    public class PlayerTests
    {
        HttpServer server;

        public PlayerTests(HttpServer server)
        {
            this.server = server;
        }

        [Fact]
        public void installPlayerUnzipsOverOldVersionAndKeepsLocalLibs()
        {
            string page = server.write("zip/index.html", "<html>player</html>");
            server.write("zip/js/player.js", "play();");
            string pathZip = server.root + "/html5.zip";
            // Zipping the zip folder puts index.html and js/player.js at the archive root, so they
            // land directly in pathContent.
            ZipFile.CreateFromDirectory(Path.GetDirectoryName(page), pathZip);
            // This entry would resolve to fora.txt in pathContent's parent, which is server.root,
            // so Unzip must skip it.
            using (ZipArchive zip = ZipFile.Open(pathZip, ZipArchiveMode.Update))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("../fora.txt").Open()))
            {
                writer.Write("fora");
            }
            server.write("midia/lib/jquery.js", "jquery");
            // index.html holds an old version that must be overwritten, while local.js exists only
            // locally and must survive because removeFiles is false.
            Util.writeInFile(Constants.pathContent + "index.html", "versao antiga");
            Util.writeInFile(Constants.pathContent + "content\\lib\\local.js", "local");

            //como FtpClient.syncJsPlayer e syncLibsHtml5
            new Unzip(pathZip).ExtractToDirectory(Constants.pathContent);
            Util.syncHttp(server.url, "midia/lib/", Constants.pathContent + "content\\lib\\", false);

            Assert.Equal("<html>player</html>", File.ReadAllText(Constants.jsPlayerUrl));
            Assert.Equal("play();", File.ReadAllText(Constants.pathContent + "js\\player.js"));
            Assert.Equal("jquery", File.ReadAllText(Constants.pathContent + "content\\lib\\jquery.js"));
            Assert.True(File.Exists(Constants.pathContent + "content\\lib\\local.js"));
            //entrada que sai da pasta de destino: ignorada
            Assert.False(File.Exists(server.root + "/fora.txt"));
        }

        [Fact]
        public void syncHttpMirrorsFolderWithSubfolderAndRemovesStrays()
        {
            server.write("templates/t1/template.html", "template");
            // The listing link escapes the space, and syncHttp unescapes it for the local file
            // name.
            server.write("templates/t1/img/logo novo.svg", "<svg/>");
            string destino = server.root + "/contas\\t1";
            // sobra.txt and velha are not in the listing, so the mirror with removeFiles true must
            // delete both.
            Util.writeInFile(destino + "\\sobra.txt", "sobra");
            Util.writeInFile(destino + "\\velha\\x.txt", "x");

            Util.syncHttp(server.url, "templates/t1", destino, true);

            Assert.Equal("template", File.ReadAllText(destino + "\\template.html"));
            Assert.Equal("<svg/>", File.ReadAllText(destino + "\\img\\logo novo.svg"));
            Assert.False(File.Exists(destino + "\\sobra.txt"));
            Assert.False(Directory.Exists(destino + "\\velha"));

            //nome escapado que sai da pasta local: ignorado
            server.write("listagem/index.html", "<a href=\"%2E%2E%2Ffora.txt\">fora</a>");
            server.write("fora.txt", "fora");
            // The index.html in listagem makes http.server serve that page instead of a listing,
            // and its single link unescapes to ../fora.txt.
            Util.syncHttp(server.url, "listagem/", server.root + "/contas\\listagem", false);
            Assert.False(File.Exists(server.root + "/contas\\fora.txt"));
        }

        [Fact]
        public void downloadHttpFileFetchesOnlyWhatChanged()
        {
            server.write("midia/video.mp4", "abcd");
            string url = server.url + "midia/video.mp4";
            string path = Constants.pathContent + "content\\1\\video.mp4";
            // Built in UTC and converted to local time; downloadHttpFile compares in UTC, so the
            // result does not depend on the machine's time zone.
            DateTime modified = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc).ToLocalTime();

            Assert.True(Util.downloadHttpFile(url, path, 4, modified));
            Assert.Equal("abcd", File.ReadAllText(path));
            Assert.Equal(modified, File.GetLastWriteTime(path));

            //mesmo tamanho e data: nao baixa de novo
            File.WriteAllText(path, "wxyz");
            // Restoring the date after the write keeps both size and date matching, so wxyz
            // surviving proves no download happened.
            File.SetLastWriteTime(path, modified);
            Assert.True(Util.downloadHttpFile(url, path, 4, modified));
            Assert.Equal("wxyz", File.ReadAllText(path));

            //data diferente: baixa de novo
            Assert.True(Util.downloadHttpFile(url, path, 4, modified.AddHours(1)));
            // A date one hour later no longer matches the file's time, so the call above fetched
            // abcd again.
            Assert.Equal("abcd", File.ReadAllText(path));

            // The missing file gives a 404, which downloadHttpFile logs and reports as false.
            Assert.False(Util.downloadHttpFile(server.url + "midia/nada.mp4", path + ".2", 4, modified));
        }

        [Fact]
        public void checkNetIsFalseOnlyWhenServerCannotBeReached()
        {
            // The server root answers 200 and nada/ answers 404, and both give true; on a free
            // port nothing listens, so the connection fails without a response and CheckNet gives
            // false.
            Constants.urlServer = server.url;
            Assert.True(Util.CheckNet());
            Constants.urlServer = server.url + "nada/";
            Assert.True(Util.CheckNet());

            Constants.urlServer = "http://127.0.0.1:" + HttpServer.freePort() + "/";
            Assert.False(Util.CheckNet());
        }
    }
}
