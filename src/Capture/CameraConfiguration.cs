using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;

namespace GARTARO.C1.ViewModels.Capture {
    /// <summary>
    /// Represents the configuration for a single camera configuration, to be used to
    /// connect to a camera during tethering. A camera connection can either be configured
    /// with a DNS name or a an IP.
    /// </summary>
    public class CameraConfiguration : INotifyPropertyChanged
    {
        /// <summary>
        /// The name of the camera configuration.
        /// </summary>
        private string m_name;

        /// <summary>
        /// Address of the camera (IP or DNS name).
        /// </summary>
        private string m_address;

        /// <summary>
        /// The port of the camera connection.
        /// </summary>
        private int m_port;

        /// <summary>
        /// Name, Address and Port raise PropertyChanged on every set, with no equality check.
        /// </summary>
        public string Name {
            get {
                return m_name;
            }
            set {
                m_name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Address {
            get {
                return m_address;
            }
            set {
                m_address = value;
                OnPropertyChanged(nameof(Address));
            }
        }

        /// <summary>
        /// No range is enforced; any int is stored as given.
        /// </summary>
        public int Port {
            get {
                return m_port;
            }
            set {
                m_port = value;
                OnPropertyChanged(nameof(Port));
            }
        }

        /// <summary>
        /// These three properties raise no change notification, so bindings do not refresh when
        /// code sets them.
        /// </summary>
        public bool IsLastSelected { get; set; }
        public bool IsStaticIP { get; set; }
        /// <summary>
        /// This holds the DPAPI-protected bytes written by StorePassword, never the plain text.
        /// </summary>
        public byte[] Password { get; set; }

        /// <summary>
        /// This event is raised as soon as one or more properties get updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> when some property value changes
        /// </summary>
        /// <param name="argPropertyName"></param>
        private void OnPropertyChanged(string argPropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(argPropertyName));
        }

        /// <summary>
        /// Encrypts the camera password using ProtectedData so it can be stored safely
        /// in the environment.
        /// </summary>
        /// <param name="argPassword">
        /// The camera password to be stored.
        /// </param>
        public void StorePassword(string argPassword) {
            // A null password makes GetBytes throw ArgumentNullException before anything is
            // stored.
            byte[] plainPasswordData =
                Encoding.ASCII.GetBytes(argPassword);

            // There is no extra entropy, and the CurrentUser scope means only the same Windows
            // user account can unprotect these bytes.
            Password =
                ProtectedData.Protect(plainPasswordData, null, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// Returns the camera password as a plain text value.
        /// </summary>
        public string GetPlainTextPassword() {
            // A null or empty array means no password is stored; null is returned, not an empty
            // string.
            if (Password == null || Password.Length == 0)
                return null;

            // Unprotect throws CryptographicException when the bytes were protected by another
            // user or are corrupted.
            var cleartextPassword =
                ProtectedData.Unprotect(Password, null, DataProtectionScope.CurrentUser);

            // This must use the same encoding as StorePassword so that the round trip returns the
            // stored text.
            return Encoding.ASCII.GetString(cleartextPassword, 0, cleartextPassword.Length);
        }
    }
}
