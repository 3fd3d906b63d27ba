namespace SPNetworkTopology
{
    /// <summary>
    /// One row of data pairing a server with a service, together with its row id.
    /// </summary>
    class ServerRowIDCollection
    {
        /// <summary>
        /// Gets or sets Row Id
        /// </summary>
        public int RowID { get; set; }

        /// <summary>
        /// Gets or sets Server Name
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets Service Name
        /// </summary>
        public string ServiceName { get; set; }
    }
}
