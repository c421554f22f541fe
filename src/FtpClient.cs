/*
 * Keeps a player's local content in step with a server through endless background loops. sync
 * wakes every five seconds and, once the media delay has passed and the network check allows it,
 * creates the content folders, fetches the player's JSON, downloads and prunes the media listed in
 * the saved JSON, then starts one sync loop per account. updateJsonFile writes the JSON to
 * Constants.pathFileJson and getMediasPath reads it back, so media sync follows the latest saved
 * copy. logViewSync separately uploads the current month's view logs over FTP and removes old day
 * folders. Each step catches its own exceptions and reports them through Util.notification or
 * Util.log, so the loops keep running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json.Linq;
using WinSCP;

namespace SolreDor
{
    class FtpClient
    {
        MainWindow mainWindow;
        /// <summary>
        /// Ids of accounts that already have a sync task from startSyncContent. Ids are only ever
        /// added, so an account gets at most one task for the life of this object, even if its
        /// settings later change.
        /// </summary>
        List<int> arrAccountsRunning = new List<int>();

        public FtpClient(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
        }
        /// <summary>
        /// Loops forever and blocks the calling thread. The counter adds 5000 per sleep and is
        /// reset when a pass starts, so the real period is the media delay plus the time the pass
        /// itself takes.
        /// </summary>
        public void sync(int playerId)
        {
            // Starting far above any delay makes the first pass run right after the first
            // five-second sleep, instead of waiting a whole delay.
            int mTimerSync = 99999999;
            while (true)
            {
                Thread.Sleep(5000);
                mTimerSync += 5000;

                if (mTimerSync >= Constants.delayUpdateMedia)
                {
                    JObject jsonFileContent;
                    bool internetConnected = false;
                    bool errorInternet = false;

                    try
                    {
                        // If CheckNet throws, the pass still runs. Only a clean false result skips
                        // it, and the counter stays above the delay, so the check repeats after
                        // the next five-second sleep.
                        internetConnected = Util.CheckNet();
                    }
                    catch (Exception ee)
                    {
                        errorInternet = true;
                    }
                    if (!errorInternet && !internetConnected)
                    {
                        continue;
                    }
                    // Reset only once a pass really starts, so an offline period does not push the
                    // next attempt a full delay away.
                    mTimerSync = 0;
                    jsonFileContent = null;

                    try
                    {
                        createFolders();
                    }
                    catch (Exception ee)
                    {
                        Util.notification("warning", "Falha na criação dos diretórios", 3);
                    }
                    try
                    {
                        // Null when the API returns nothing or invalid JSON. Media sync below
                        // still runs from the previously saved file.
                        jsonFileContent = updateJsonFile(playerId);
                    }
                    catch (Exception ee)
                    {
                        Util.notification("warning", "Falha no download do arquivo JSON\n" + ee.Message, 3);
                    }
                    try
                    {
                        // Runs after updateJsonFile so that getMediasPath reads the file that was
                        // just written.
                        syncMedias();
                    }
                    catch (Exception ee)
                    {
                        Util.notification("warning", "Falha na sincronia das mídias\n" + ee.Message, 3);
                    }
                    // Account loops are started only from freshly parsed JSON, never from the
                    // saved file.
                    if (jsonFileContent != null)
                    {
                        try
                        {
                            startSyncContent(jsonFileContent);
                        }
                        catch (Exception ee)
                        {
                            Util.notification("warning", "Falha na sincronia dos pares de pastas.\n"+ee.Message, 3);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears day folders older than 90 days once at start, then every delayUpdateLogs ms
        /// uploads only the current year/month folder. The month is not zero-padded, so month 3
        /// maps to logs\log_view\&lt;year&gt;\3\ locally and /log_view/&lt;year&gt;/3/ remotely.
        /// </summary>
        public void logViewSync()
        {
            clearLogView();
            while (true)
            {
                try
                {
                    DateTime time = DateTime.Now;
                    int month = time.Month;
                    int year = time.Year;
                    string pathLog = Constants.pathContent + "logs\\log_view\\" + year.ToString() + "\\" + month.ToString() + "\\";
                    string ftpPathLog = "/log_view/" + year.ToString() + "/" + month.ToString() + "/";

                    if (Directory.Exists(pathLog))
                    {
                        SessionOptions sessionOptions = new SessionOptions
                        {
                            Protocol = Protocol.Ftp,
                            HostName = Constants.ftpLogsHost,
                            UserName = Constants.ftpLogsUser,
                            Password = Constants.ftpLogsPass,
                            PortNumber = 21
                        };

                        using (Session session = new Session())
                        {
                            session.Open(sessionOptions);
                            // Remote mode copies local changes to the server. The false argument
                            // keeps server files that no longer exist locally. Check throws if any
                            // transfer failed, and the catch below logs it.
                            SynchronizationResult resultSync = session.SynchronizeDirectories(
                                SynchronizationMode.Remote,
                                pathLog,
                                ftpPathLog,
                                false
                            );
                            resultSync.Check();
                        }//using
                    }//fim - se existe o diretorio
                }
                catch (Exception ee)
                {
                    Util.log("Falha na sincronia dos logs");
                    Util.log(ee.Message);
                }
                // The sleep is outside the try, so a failed upload also waits a full interval
                // before retrying.
                Thread.Sleep(Constants.delayUpdateLogs);
            }//fim - while(true)
        }//fim - metodo logViewSync
        /// <summary>
        /// Walks year/month/day folders. The year comes from the last four characters of the path,
        /// and the month and day from the last path segment. Any exception, such as a folder name
        /// that does not parse as a number, silently stops the rest of the sweep.
        /// </summary>
        public void clearLogView()
        {
            try
            {
                DateTime dtNow = DateTime.Now;
                //apagar todos os logs com 90 dias ou mais -> log_view;
                if (Directory.Exists(Constants.pathContent + "logs\\log_view\\"))
                {
                    string[] years = Directory.GetDirectories(Constants.pathContent + "logs\\log_view\\");

                    for (int i = 0; i < years.Length; i++)
                    {
                        string yearName = years[i].Substring(years[i].Length - 4);
                        string[] months = Directory.GetDirectories(years[i]);

                        for (int x = 0; x < months.Length; x++)
                        {
                            string monthName = months[x].Split('\\').Last();
                            string[] days = Directory.GetDirectories(months[x]);

                            for (int h = 0; h < days.Length; h++)
                            {
                                string dayName = days[h].Split('\\').Last();
                                DateTime dtDir = new DateTime(int.Parse(yearName), int.Parse(monthName), int.Parse(dayName));

                                // Convert.ToInt32 rounds the day count to the nearest whole
                                // number, so a folder 89.6 days old counts as 90 and is deleted.
                                if (Convert.ToInt32(dtNow.Subtract(dtDir).TotalDays) >= 90)
                                {
                                    Directory.Delete(days[h], true);
                                }
                            }//loop - days

                            // Checked after the day deletions so that a month emptied in this pass
                            // goes too. GetDirectories ignores plain files, so a month holding
                            // only files also counts as empty and is deleted recursively.
                            if (Directory.GetDirectories(months[x]).Count() == 0)
                            {
                                Directory.Delete(months[x], true);
                            }
                        }//loop - months

                        if (Directory.GetDirectories(years[i]).Count() == 0)
                        {
                            Directory.Delete(years[i], true);
                        }
                    }//loop - years
                }//se pasta log_view existir

            }
            catch (Exception ee)
            {

            }
        }//fim - metodo clearLogView
        /// <summary>
        /// The zip is downloaded and extracted only when it is not already on disk, so an existing
        /// html5.zip skips both steps. The lib sync task starts whether or not the zip step
        /// succeeded.
        /// </summary>
        public static void syncJsPlayer()
        {
            string urlDownload = Constants.urlServerCdn + "upload/players/html5.zip";
            string pathJsPlayer = Constants.pathContent + "html5.zip";

            if (!File.Exists(pathJsPlayer))
            {
                try
                {
                    new WebClient().DownloadFile(urlDownload, pathJsPlayer);
                }
                catch (Exception ee)
                {
                    Console.WriteLine("Falha ao realizar o download: " + urlDownload + "\n" + ee.Message);
                    Util.log("Falha ao realizar o download: " + urlDownload + "\n" + ee.Message);
                }
                // A download failure is only logged, so existence is checked again before
                // extracting.
                if (File.Exists(pathJsPlayer))
                {
                    SolreDor.Internals.Unzip zipObj = new SolreDor.Internals.Unzip(pathJsPlayer);
                    zipObj.ExtractToDirectory(Constants.pathContent);
                }
                else
                {
                    Util.log("Arquivo não encontrado: " + pathJsPlayer);
                }
            }


            //sincroniza as libs
            Task.Run(() => {

                syncLibsHtml5();

            });
        }
        /// <summary>
        /// If "contas" is missing, Count throws on null, and the caller in sync catches it and
        /// reports a folder-pair failure.
        /// </summary>
        public void startSyncContent(JObject jsonFileContent)
        {
            JArray contas = (JArray)jsonFileContent["contas"];

            for (int i = 0; i < contas.Count; i++)
            {
                JObject jConta = (JObject)contas[i];
                int idConta = (int)jConta["id"];
                //se a conta ainda nao estiver com a sincronia na sua thread
                if (!arrAccountsRunning.Contains(idConta))
                {
                    // The id is recorded before the task starts, so later passes of sync never
                    // start a second loop for the same account.
                    arrAccountsRunning.Add(idConta);

                    // jConta is declared inside the loop, so each task captures its own account.
                    Task.Run(() => {

                        syncFolderContent(jConta);

                    });
                }
            }//fim - for jsonFileContent
        }
        /// <summary>
        /// Reads the account settings once, then syncs forever, sleeping "intervalo" minutes
        /// between passes (5 gives 5*60*1000 = 300000 ms). Type 1 mirrors an FTP folder into the
        /// local one, type 2 pulls templates over HTTP, and any other type only sleeps. If the
        /// method returns early or throws before its loop, the id stays in arrAccountsRunning and
        /// the account is not started again.
        /// </summary>
        public void syncFolderContent(JObject jConta)
        {
            try
            {
                int mTimer = ((int)jConta["intervalo"] * 60) * 1000;

                string nomeConta = (string)jConta["nome"];
                string hostConta = (string)jConta["host"];
                string userConta = (string)jConta["usuario"];
                string passConta = (string)jConta["senha"];
                string folderOrigem = (string)jConta["origem"];
                string folderDestino = (string)jConta["destino"];
                int tipoConta = (int)jConta["tipo"];
                string hdLetter = Util.getPreferences("hd");
                
                if (hdLetter != null)
                {
                    // With an "hd" preference of E, a destination of C:\midia becomes E:\midia.
                    // Replace is case-sensitive, so a lowercase c: is left as it is.
                    folderDestino = folderDestino.Replace("C:", hdLetter + ":");
                    folderDestino = folderDestino.Replace("D:", hdLetter + ":");
                }
                
                // An empty origin or destination ends this account's task for good, with no
                // notification.
                if (folderOrigem.Equals("") || folderDestino.Equals(""))
                {
                    return;
                }
                if (!Directory.Exists(folderDestino))
                {
                    Directory.CreateDirectory(folderDestino);
                }
                if (Directory.Exists(folderDestino))
                {
                    while (true)
                    {
                        try
                        {
                            //ftp-local
                            if (tipoConta == 1)
                            {
                                SessionOptions sessionConta = new SessionOptions
                                {
                                    Protocol = Protocol.Ftp,
                                    HostName = hostConta,
                                    UserName = userConta,
                                    Password = passConta,
                                    PortNumber = 21
                                };
                                using (Session sessionFtp = new Session())
                                {
                                    sessionFtp.Open(sessionConta);
                                    // Converted inside the loop, but converting again has no
                                    // further effect, so later passes see the same path.
                                    folderDestino = folderDestino.Replace("/", "\\");
                                    // Local mode downloads server changes into folderDestino. The
                                    // true argument deletes local files that are no longer on the
                                    // server.
                                    SynchronizationResult result = sessionFtp.SynchronizeDirectories(
                                        SynchronizationMode.Local,
                                        folderDestino,
                                        folderOrigem,
                                        true
                                    );
                                    result.Check();
                                }
                            }
                            //apenas templates
                            else if (tipoConta == 2) {
                                Util.syncHttp(
                                    hostConta + "/",
                                    "templates/" + folderOrigem,
                                    folderDestino,
                                    true
                                );
                            }
                        }
                        catch (Exception ee)
                        {
                            Util.notification("warning", "Falha na sincronia da conta: " + nomeConta, 3);
                        }
                        // Sleeps after both successful and failed passes, so a failing account is
                        // retried once per interval.
                        Thread.Sleep(mTimer);
                    }
                }//folderDestino ok
            }
            catch (Exception ee)
            {
                Util.notification("warning", "Falha na sincronia do conteúdo", 3);
            }
        }//fim - metodo syncFolderContent
        /// <summary>
        /// Items whose path ends in a backslash are folder media and go to syncMediaHtml5. Every
        /// other item is a single file fetched with its expected size and modification time, and
        /// then limparDiretorios removes unlisted files. A false download result or any exception
        /// schedules a recursive retry.
        /// </summary>
        public void syncMedias(int tentativas = 0)
        {
            bool errorSync = false;
            try
            {
                List<JObject> mediasPath = getMediasPath();

                mediasPath.ForEach((JObject mediaInfo) =>
                {
                    string valueMidia = (string)mediaInfo["arquivo"];
                    // "./upload/midia/x/a.mp4" becomes "x\a.mp4", which is used both for the local
                    // path and, with slashes restored, for the URL.
                    valueMidia = valueMidia.Replace("./upload/midia/", "").Replace("/", "\\");
                    string pathMidia = Constants.pathContent + "content\\" + valueMidia;
                    
                    int lastPos = pathMidia.Length - 1;
                    //pasta - sincronizar c/ ftp2http
                    if (pathMidia.Substring(lastPos) == "\\")
                    {                        

                        syncMediaHtml5(mediaInfo);
                        // Returning from the lambda only skips to the next media item. The boolean
                        // result of folder downloads is not seen here, so those failures never set
                        // errorSync.
                        return;
                    }

                    //downloadHttpFile
                    string urlMidia = Constants.urlServer;
                    // When the configured server base equals this exact value, files are fetched
                    // from urlServerCdn instead.
                    if (urlMidia.Equals("http://ds.player.example/"))
                    {
                        urlMidia = Constants.urlServerCdn;
                    }
                    urlMidia += "upload/midia/" + valueMidia.Replace("\\", "/");
                    int mediaFileSize = (int)mediaInfo["tamanho"];
                    // The cast to int first means the timestamp must fit in 32 bits.
                    long mediaTimeStampUnix = (int)mediaInfo["dt_modificacao"];

                    //convertendo timestamp em datetime
                    System.DateTime dtstamp = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                    // Converts Unix seconds to local time: a value of 60 is one minute past the
                    // Unix epoch in UTC, then shifted to the machine's zone.
                    System.DateTime mediaTimeStamp = dtstamp.AddSeconds(mediaTimeStampUnix).ToLocalTime();

                    bool resultSync = Util.downloadHttpFile(
                        urlMidia,
                        pathMidia,
                        mediaFileSize,
                        mediaTimeStamp
                    );
                    Thread.Sleep(1000);
                    if (!resultSync)
                    {
                        errorSync = true;
                    }
                });//fim - forEach

                // Inside the try, so pruning is skipped when an exception ended the loop. It still
                // runs when some downloads only returned false.
                limparDiretorios(mediasPath);  
            }
            catch (Exception ee)
            {
                errorSync = true;
            }
            //tenta de novo a cada 30 segundos, ate o intervalo de atualizacao das midias
            if (errorSync && (tentativas + 1) * 30000 < Constants.delayUpdateMedia)
            {
                // With a delay of 300000 ms, retries continue while (tentativas+1)*30000 < 300000,
                // that is up to tentativas 8, which gives 10 attempts in total. Each retry adds
                // one level of recursion.
                Thread.Sleep(30000);
                syncMedias(tentativas + 1);
            }
        }
        /// <summary>
        /// Only direct subfolders of content are scanned, one level deep, and files lying directly
        /// in content are never touched. An empty list deletes nothing, so an unreadable JSON
        /// cannot wipe the media.
        /// </summary>
        public void limparDiretorios(List<JObject> mediasInfo)
        {
            if (mediasInfo.Count() > 0)
            {
                List<string> pathMedias = new List<string>();
                for (int i = 0; i < mediasInfo.Count(); i++)
                {
                    string pathMidia = (string)mediasInfo[i]["arquivo"];
                    pathMidia = Constants.pathContent + "content\\" + pathMidia.Replace("./upload/midia/", "").Replace("/", "\\");
                    pathMedias.Add(pathMidia);
                }
                string[] dirs = Directory.GetDirectories((Constants.pathContent + "content/").Replace("/", "\\"));
                foreach (string subdir in dirs)
                {
                    // Skips the folder filled by syncLibsHtml5, whose contents are not listed in
                    // the JSON.
                    if (!subdir.Substring(subdir.Length - 4).Equals("\\lib"))
                    {
                        string[] files = Directory.GetFiles(subdir);
                        string[] folders = Directory.GetDirectories(subdir);
                        for (int j = 0; j < files.Length; j++)
                        {
                            string itemFile = files[j];
                            if (!pathMedias.Contains(itemFile) && File.Exists(itemFile))
                            {
                                File.Delete(itemFile);
                            }
                        }//loop - files
                        for (int j = 0; j < folders.Length; j++)
                        {
                            // The backslash is appended because folder media paths built from the
                            // JSON end with one. Without it a listed folder would not match and
                            // would be deleted.
                            string itemFolder = folders[j] + "\\";
                            if (!pathMedias.Contains(itemFolder) && Directory.Exists(itemFolder))
                            {
                                Directory.Delete(itemFolder, true);
                            }
                        }//loop - folders
                    }
                }
            }
        }//fim - metodo limparDiretorios
        /// <summary>
        /// Downloads one remote file through an already opened WinSCP session. The path is made
        /// absolute with a leading "/", and false leaves the remote file in place. Check throws on
        /// failure before anything is printed.
        /// </summary>
        public void downloadMedia(Session session, string fileSrc, string fileDest)
        {
            TransferOptions transferOptions = new TransferOptions();
            transferOptions.TransferMode = TransferMode.Binary;
            fileDest = fileDest.Replace("/", "\\");
            TransferOperationResult result = session.GetFiles(
                "/" + fileSrc,
                fileDest,
                false,
                transferOptions
            );
            result.Check();
            foreach (TransferEventArgs transfer in result.Transfers)
            {
                Console.WriteLine("Download of {0} succeeded", transfer.FileName);
            }
        }//fim - metodo downloadMedia
        /// <summary>
        /// Creates the folder, then downloads each "sub_arquivos" entry. A src of "./x/index.html"
        /// loses its dot through Substring(1), giving the URL base + "upload/midia/x/index.html"
        /// and the local file content\x\index.html. Results are ignored, and any exception stops
        /// the remaining files.
        /// </summary>
        public void syncMediaHtml5(JObject mediaInfo)
        {
            try
            {
                string valueMidia = (string)mediaInfo["arquivo"];
                // "./upload/midia/x/" becomes "\x\" and then content\x\. The leading slash is kept
                // because "content" has no trailing separator.
                valueMidia = Constants.pathContent + "content" +
                             valueMidia.Replace("./upload/midia", "").Replace("/", "\\");
                //criar pastas principais e assets caso nao exista
                if (!Directory.Exists(valueMidia))
                {
                    Directory.CreateDirectory(valueMidia);
                }

                JArray subFiles = (JArray)mediaInfo["sub_arquivos"];
                for (int i = 0; i < subFiles.Count(); i++)
                {
                    JObject mediaJsonInfo = (JObject)subFiles[i];
                    string srcFile = (string)mediaJsonInfo["src"];

                    //downloadHtml
                    string urlMidia = Constants.urlServer;
                    if (urlMidia.Equals("http://ds.player.example/"))
                    {
                        urlMidia = Constants.urlServerCdn;
                    }
                    urlMidia += "upload/midia" + srcFile.Replace("\\", "/").Substring(1);
                    srcFile = Constants.pathContent + "content" + srcFile.Substring(1).Replace("/", "\\");
                    int mediaFileSize = (int)mediaJsonInfo["tamanho"];
                    long mediaTimeStampUnix = (int)mediaJsonInfo["dt_modificacao"];

                    //convertendo timestamp em datetime
                    System.DateTime dtstamp = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                    System.DateTime mediaTimeStamp = dtstamp.AddSeconds(mediaTimeStampUnix).ToLocalTime();

                    Util.downloadHttpFile(
                        urlMidia,
                        srcFile,
                        mediaFileSize,
                        mediaTimeStamp
                    );                    
                }//fim - for subFiles
            }
            catch (Exception ee)
            {
                Util.notification("warning", "Falha ao baixar a mídia (pasta)\n"+ee.Message, 3);
            }
        }//fim - metodo syncMediaHtml5
        /// <summary>
        /// Mirrors the server's midia/lib/ into content\lib\, the one folder that limparDiretorios
        /// skips.
        /// </summary>
        public static void syncLibsHtml5()
        {
            string baseUrlHtml5File = Constants.urlServer;
            string pathHtml5File = Constants.pathContent + "content\\lib\\";
            
            Util.syncHttp(
                baseUrlHtml5File,
                "midia/lib/",
                pathHtml5File,
                false
            );
        }//fim - metodo syncLibsHtml5
        /// <summary>
        /// Builds options for the main FTP server with a 180-second timeout. The caller opens the
        /// session.
        /// </summary>
        public SessionOptions getFtpSession()
        {
            SessionOptions sessionOptions = new SessionOptions
            {
                Protocol = Protocol.Ftp,
                HostName = Constants.ftpHost,
                UserName = Constants.ftpUser,
                Password = Constants.ftpPass,
                PortNumber = 21,
                TimeoutInMilliseconds = 180000
            };
            return sessionOptions;
        }//fim - getFtpSession
        /// <summary>
        /// An empty response returns null and leaves the saved file alone. Invalid JSON throws in
        /// Parse before the write, so the saved copy is kept and null is returned. Valid JSON is
        /// always rewritten to disk. The player page is reloaded only when the content differs from
        /// the saved copy or no copy existed.
        /// </summary>
        public JObject updateJsonFile(int playerId)
        {
            string jsonApiContent = Util.getUrlContent(Constants.urlJsonData + playerId.ToString());
            JObject jsonFileContent = null;
            //houve retorno da api, verificar alteração
            if (!jsonApiContent.Equals(""))
            {
                try
                {
                    jsonFileContent = JObject.Parse(jsonApiContent);
                    bool updatedContent = false;

                    //buscar conteudo do arquivo.json atual
                    string jsonLocalContent = Util.getFileContent(Constants.pathFileJson);

                    //comparar arquivo.json local com conteudo da api
                    if (jsonLocalContent == null || !jsonLocalContent.Equals(jsonApiContent))
                    {
                        updatedContent = true;
                    }
                    //sobrescrever o arquivo local
                    Util.writeInFile(
                        Constants.pathFileJson,
                        jsonApiContent
                    );

                    if (updatedContent)
                    { 
                        // The wait blocks the sync thread, which delays media sync by ten seconds
                        // on every change.
                        Thread.Sleep(10000);
                        // The browser belongs to the UI thread, so navigation has to be marshalled
                        // through the dispatcher. Invoke waits until the call has run.
                        Application.Current.Dispatcher.Invoke(() => {
                                    mainWindow.browser.Navigate(Constants.jsPlayerUrl);
                                });
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Conteúdo JSON inválido");
                }
            } //fim - atualizar arquivo caso tenha o novo conteudo
            return jsonFileContent;
        }//fim - metodo updateJsonFile
        /// <summary>
        /// Creates pathContent and then its content subfolder, which syncMedias and
        /// limparDiretorios both rely on.
        /// </summary>
        public void createFolders()
        {
            if (!Directory.Exists(Constants.pathContent))
            {
                Directory.CreateDirectory(Constants.pathContent);
            }
            if (!Directory.Exists(
                Constants.pathContent + "content"
            ))
            {
                //criar pasta se nao existir
                Directory.CreateDirectory(
                    Constants.pathContent + "content"
                );
            }
        }//fim - metodo createFolders
        /// <summary>
        /// Flattens the "midias" of every campaign into one list. An empty file returns an empty
        /// list after a notification. A campaign without "midias" throws on Count, and the catch
        /// then returns the items gathered so far, which limparDiretorios treats as the complete
        /// list.
        /// </summary>
        public List<JObject> getMediasPath()
        {
            string jsonLocalContent = Util.getFileContent(Constants.pathFileJson);
            List<JObject> arrMidiaInfo = new List<JObject>();
            if (jsonLocalContent != "")
            {
                try
                {
                    JArray campanhas = (JArray)JObject.Parse(jsonLocalContent)["campanhas"];
                    if (campanhas != null)
                    {
                        for (int i = 0; i < campanhas.Count(); i++)
                        {
                            JArray midias = (JArray)((JObject)campanhas[i])["midias"];
                            for (int j = 0; j < midias.Count(); j++)
                            {
                                JObject midiaFile = (JObject)midias[j];
                                
                                //adicionar caso ainda nao exista
                                if (!arrMidiaInfo.Contains(midiaFile)) 
                                {
                                    arrMidiaInfo.Add(midiaFile);
                                }
                            }
                        }
                    }
                    else
                    {
                        Util.notification("warning", "Nenhuma campanha cadastrada", 3);
                    }
                }
                catch (Exception ex)
                {
                    Util.notification("warning", "Formato JSON inválido", 3);
                }
            }
            else
            {
                Util.notification("warning", "Fala na leitura do arquivo \"data.json\"", 3);
            }
            return arrMidiaInfo;
        }//fim - metodo getMediasPath
    }
}
