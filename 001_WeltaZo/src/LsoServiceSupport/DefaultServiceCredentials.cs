/*
 * Supplies a ServiceCredentials whose username and password are set to fixed values when it is
 * constructed.
 */
namespace LsoServiceSupport
{
    class DefaultServiceCredentials : ServiceCredentials
    {
        public DefaultServiceCredentials()
        {
            Username = "YOUR_LSO_USERNAME";
            Password = "YOUR_LSO_PASSWORD";
        }
    }
}
