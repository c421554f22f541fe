// Substituto da biblioteca WinSCP .NET (o WinSCPnet.dll), que não é servida pelo NuGet daqui.
// Só os membros que o SolreDor chama; o trabalho de FTP é feito pelo FluentFTP.
using System;
using System.Collections.Generic;
using System.Linq;
using FluentFTP;

namespace WinSCP
{
    public enum Protocol
    {
        Ftp
    }

    public enum SynchronizationMode
    {
        Local,
        Remote
    }

    public enum TransferMode
    {
        Binary
    }

    public class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int PortNumber { get; set; }
        public int TimeoutInMilliseconds { get; set; } = 15000;
    }

    public class TransferOptions
    {
        public TransferMode TransferMode { get; set; }
    }

    public class TransferEventArgs
    {
        public string FileName { get; internal set; }
    }

    public class OperationResultBase
    {
        internal Exception failure;

        /// <summary>
        /// WinSCP throws a SessionRemoteException here; this stub rethrows whatever exception it
        /// stored.
        /// </summary>
        public void Check()
        {
            if (failure != null)
            {
                throw failure;
            }
        }
    }

    public class SynchronizationResult : OperationResultBase
    {
    }

    public class TransferOperationResult : OperationResultBase
    {
        public List<TransferEventArgs> Transfers { get; } = new List<TransferEventArgs>();
    }

    public class Session : IDisposable
    {
        FtpClient client;

        public void Open(SessionOptions sessionOptions)
        {
            client = new FtpClient(sessionOptions.HostName, sessionOptions.UserName, sessionOptions.Password, sessionOptions.PortNumber);
            client.Config.ConnectTimeout = sessionOptions.TimeoutInMilliseconds;
            client.Config.ReadTimeout = sessionOptions.TimeoutInMilliseconds;
            client.Connect();
        }

        //Local: baixa a pasta remota para a local; Remote: envia a pasta local; removeFiles apaga no destino o que falta na origem
        public SynchronizationResult SynchronizeDirectories(SynchronizationMode mode, string localPath, string remotePath, bool removeFiles)
        {
            FtpFolderSyncMode syncMode = removeFiles ? FtpFolderSyncMode.Mirror : FtpFolderSyncMode.Update;
            List<FtpResult> results = mode == SynchronizationMode.Local
                ? client.DownloadDirectory(localPath, remotePath, syncMode, FtpLocalExists.Overwrite)
                : client.UploadDirectory(localPath, remotePath, syncMode, FtpRemoteExists.Overwrite);

            FtpResult failed = results.FirstOrDefault(result => result.IsFailed);
            return new SynchronizationResult
            {
                failure = failed == null ? null : new Exception("Falha na transferência de " + failed.Name, failed.Exception)
            };
        }

        /// <summary>
        /// WinSCP's GetFiles accepts wildcard masks and directories; this stub downloads a single
        /// named file through FluentFTP.
        /// </summary>
        public TransferOperationResult GetFiles(string remotePath, string localPath, bool remove, TransferOptions options)
        {
            //caminho local terminado em separador: pasta de destino
            if (localPath.EndsWith("\\") || localPath.EndsWith("/"))
            {
                localPath += remotePath.Split('/').Last();
            }
            TransferOperationResult result = new TransferOperationResult();
            if (client.DownloadFile(localPath, remotePath, FtpLocalExists.Overwrite) == FtpStatus.Failed)
            {
                result.failure = new Exception("Falha no download de " + remotePath);
                return result;
            }
            if (remove)
            {
                client.DeleteFile(remotePath);
            }
            result.Transfers.Add(new TransferEventArgs { FileName = remotePath });
            return result;
        }

        public void Dispose()
        {
            client?.Dispose();
        }
    }
}
