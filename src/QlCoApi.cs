using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Management.Automation;

namespace Lannono
{
    /// <summary>
    /// Managed side of the adapter library qlco (libqlco.so, qlco.dll). Its entry points return
    /// the numbers of the Error enum. A library that cannot be loaded, or that lacks an entry point,
    /// is reported as qlco_error_module_load or qlco_error_no_api rather than as an exception.
    /// </summary>
    public class QlCoApi
    {
        private const string Library = "qlco";

        [DllImport(Library)]
        private static extern int qlco_initialize();

        [DllImport(Library)]
        private static extern int qlco_get_driver_dump(string adapter, string path, StringBuilder files, int size);

        [DllImport(Library)]
        private static extern int qlco_get_firmware_dump(string adapter, string path, StringBuilder files, int size, ref int reboot);

        // What qlco_initialize answered. A failed initialization, whether the library answered it
        // or could not be reached, is the answer to the dump calls that follow.
        private Error initResult = Error.qlco_no_error;

        /// <summary>
        /// The interface whose name is the given one, or null when there is none.
        /// </summary>
        public static QlNic GetNic(string name) {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces()) {
                if (nic.Name == name) {
                    return new QlNic(nic.Id, nic.Description);
                }
            }
            return null;
        }

        public void Initialize() {
            initResult = Call(() => qlco_initialize());
        }

        /// <summary>
        /// Has the library write a driver dump of the adapter into path. outFiles gives the size of
        /// the buffer and receives the names of the files created.
        /// </summary>
        public Error GetDriverDump(QlNic adapter, string path, ref string outFiles) {
            StringBuilder files = new StringBuilder(outFiles.Length);
            int size = outFiles.Length;
            Error ret = initResult != Error.qlco_no_error ? initResult : Call(() => qlco_get_driver_dump(adapter.Id, path, files, size));
            outFiles = files.ToString();
            return ret;
        }

        /// <summary>
        /// Like GetDriverDump for a firmware dump; reboot is set when the library says that the
        /// system must be restarted.
        /// </summary>
        public Error GetFirmwareDump(QlNic adapter, string path, ref string outFiles, ref bool reboot) {
            StringBuilder files = new StringBuilder(outFiles.Length);
            int size = outFiles.Length;
            int rebootFlag = 0;
            Error ret = initResult != Error.qlco_no_error ? initResult : Call(() => qlco_get_firmware_dump(adapter.Id, path, files, size, ref rebootFlag));
            outFiles = files.ToString();
            reboot = rebootFlag != 0;
            return ret;
        }

        /// <summary>
        /// The record that the cmdlets throw for a failure code; its id is the code's name.
        /// </summary>
        public ErrorRecord GetErrorRecord(Error code) {
            ErrorCategory category = ErrorCategory.DeviceError;
            if (code == Error.qlco_error_path_invalid) {
                category = ErrorCategory.InvalidArgument;
            }
            else if (code == Error.qlco_error_module_load || code == Error.qlco_error_no_api) {
                category = ErrorCategory.ResourceUnavailable;
            }
            Exception e = new InvalidOperationException(string.Format("Adapter library failed with {0} ({1})", code, (int)code));
            return new ErrorRecord(e, code.ToString(), category, null);
        }

        private static Error Call(Func<int> native) {
            try {
                return (Error)native();
            }
            catch (DllNotFoundException) {
                return Error.qlco_error_module_load;
            }
            catch (EntryPointNotFoundException) {
                return Error.qlco_error_no_api;
            }
        }
    }
}
