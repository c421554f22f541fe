namespace SolreDor
{
    class Constants
    {
        //intervalos em milissegundos
        public static int delayUpdateMedia = 5 * 60 * 1000;
        /// <summary>
        /// 30 * 60 * 1000 = 1800000 ms, or 30 minutes; the media delay above is 5 * 60 * 1000 =
        /// 300000 ms, or 5 minutes.
        /// </summary>
        public static int delayUpdateLogs = 30 * 60 * 1000;

        //pasta raiz do conteudo (html5.zip, data.json, content\, logs\)
        public static string pathContent = "C:\\SolreDor\\";
        /// <summary>
        /// These two are built once, when the class initialises, and pathContent must end in a
        /// separator. Reassigning pathContent later does not update them.
        /// </summary>
        public static string pathFileJson = pathContent + "data.json";
        public static string jsPlayerUrl = pathContent + "index.html";

        //servidor de conteudo e CDN
        public static string urlServer = "http://ds.player.example/";
        public static string urlServerCdn = "http://cdn.ds.player.example/";
        public static string urlJsonData = urlServer + "api/player/json/";

        //servidor FTP de midias e servidor FTP dos logs de exibicao
        public static string ftpHost = "ftp.ds.player.example";
        public static string ftpUser = "player";
        public static string ftpPass = "";
        public static string ftpLogsHost = "logs.ds.player.example";
        public static string ftpLogsUser = "player";
        public static string ftpLogsPass = "";
    }
}
