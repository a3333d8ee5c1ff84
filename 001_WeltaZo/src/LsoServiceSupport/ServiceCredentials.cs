/*
 * Mutable holder for a username and password. Both stay null until assigned, as
 * DefaultServiceCredentials does in its constructor.
 */
namespace LsoServiceSupport
{
    class ServiceCredentials
    {
        private string username;
        private string password;

        public ServiceCredentials()
        {
        }

        public string Username { get => username; set => username = value; }
        public string Password { get => password; set => password = value; }
    }
}
