namespace ServiceMappings
{
    /// <summary>
    /// The Stamps.com service and package type that StampsServiceMapper gives a service code: a
    /// StampsKey whose Id is the service code.
    /// </summary>
    internal class StampsServiceMap : WeltaZo.Carriers.Stp.StampsKey
    {
        public string ServiceCode
        {
            get { return Id; }
            set { Id = value; }
        }
    }
}
