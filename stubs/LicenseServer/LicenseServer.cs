// Stand-in for the licence server that the add-in's BrataVik.Lic.QLicenseManager asks whether a
// licence key is good for a user on a machine. This server has issued no licence, so it refuses
// every request and says why.
namespace LicenseServer
{
    public sealed class LicenseReply
    {
        public LicenseReply(bool granted, string message)
        {
            Granted = granted;
            Message = message;
        }

        public bool Granted { get; }
        public string Message { get; }
    }

    public interface ILicenseServer
    {
        LicenseReply Check(string user, string licenseKey, string machine);
    }

    public sealed class LicenseServerClient : ILicenseServer
    {
        public LicenseReply Check(string user, string licenseKey, string machine)
        {
            if (string.IsNullOrWhiteSpace(licenseKey))
                return new LicenseReply(false, "No licence key was given.");
            return new LicenseReply(false, "The licence key '" + licenseKey + "' is not registered for '" + user + "' on '" + machine + "'.");
        }
    }
}
