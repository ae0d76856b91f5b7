namespace ALVONO
{
    /// <summary>
    /// The account a job runs as or a device is reached with.
    /// </summary>
    public abstract class Credentials
    {
    }

    /// <summary>
    /// The account of the logged-in user; it carries no name or password.
    /// </summary>
    public class CredentialsAsLoggedIn : Credentials
    {
    }

    /// <summary>
    /// A named account. Domain may be empty.
    /// </summary>
    public class CredentialsAsSpecifiedUser : Credentials
    {
        public string Domain { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// "DOMAIN\user", or the user alone when there is no domain; the same rule as
        /// BackupClientService.ConvertRunAsUser.
        /// </summary>
        public string DomainAndUser
        {
            get { return BackupClientService.ConvertRunAsUser(User ?? string.Empty, Domain ?? string.Empty); }
        }

        /// <summary>
        /// Splits at the first backslash, so "DOMAIN\user" gives Domain "DOMAIN" and User "user".
        /// With no backslash only User is set, and a Domain given before is kept.
        /// </summary>
        public void FromDomainAndUserFormat(string domainAndUser)
        {
            var index = domainAndUser.IndexOf('\\');
            if (index == -1)
            {
                User = domainAndUser;
            }
            else
            {
                Domain = domainAndUser.Substring(0, index);
                User = domainAndUser.Substring(index + 1);
            }
        }
    }
}
