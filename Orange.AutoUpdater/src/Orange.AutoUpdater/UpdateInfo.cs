using System.Collections.Generic;

namespace Orange.AutoUpdater
{
    /// <summary>
    /// Contenuto di updateinfo.xml (JSON): la OrangeBox e i pacchetti da installare
    /// </summary>
    public class UpdateInfo
    {
        public string OrangeBoxUrl { get; set; }

        public string ClintKey { get; set; }

        public string StoreCode { get; set; }

        public string WorkstationCode { get; set; }

        public Dictionary<string, PackageInfo> Updates { get; set; }
    }

    /// <summary>
    /// Pacchetto di aggiornamento da una versione alla successiva, nella cartella FROM_TO
    /// </summary>
    public class PackageInfo
    {
        public string From { get; set; }

        public string To { get; set; }

        public string Folder { get; set; }
    }

    public enum OrangeBoxOperationType
    {
        INSTALL_UPDATE,
        INSTALL_UPDATE_ERROR,
        INSTALL_UPDATE_END
    }

    public enum OrangeBoxMessageType
    {
        WorkstationEvent
    }

    /// <summary>
    /// Messaggio inviato alla OrangeBox
    /// </summary>
    public class BoxMessage
    {
        public string ClientKey { get; set; }

        public OrangeBoxOperationType OperationType { get; set; }

        public OrangeBoxMessageType MessageType { get; set; }

        public string MessageBody { get; set; }
    }

    /// <summary>
    /// Avanzamento dell'installazione, corpo dei messaggi INSTALL_UPDATE
    /// </summary>
    public class InstallMessage
    {
        public string WorkstationKey { get; set; }

        public string StoreKey { get; set; }

        public string InstallationVersion { get; set; }

        public string Message { get; set; }

        public int ProgressMaximum { get; set; }

        public int ProgressValue { get; set; }
    }

    /// <summary>
    /// Risposta della OrangeBox: Message valorizzato se il messaggio è rifiutato
    /// </summary>
    public class ReturnObject
    {
        public string Message { get; set; }
    }
}
