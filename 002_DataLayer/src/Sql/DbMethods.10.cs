namespace DataLayer.Sql
{
    public partial class DbMethods
    {
        /// <summary>The parameter SendToCloud as the settings last saved it.</summary>
        public bool SendToCloud { get; private set; }

        public void SetSendToCloud(bool sendToCloud) => SendToCloud = sendToCloud;
    }
}
