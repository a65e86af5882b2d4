/*
 * Get-FirmwareDump cmdlet: for each input record it finds the adapter named by Name, resolves Path
 * and has QlCoApi write the firmware dump there, showing progress while the call runs. It writes
 * one string naming the adapter and the created files. When the API reports that a reboot is
 * needed, it adds that note and emits a warning. Failures end the pipeline with a terminating
 * error.
 */
using System;
using System.Net.NetworkInformation;
using System.Management.Automation;

namespace Lannono
{
    [Cmdlet(VerbsCommon.Get, "FirmwareDump", SupportsShouldProcess = false, DefaultParameterSetName = "DefaultSet")]
    public class GetFirmwareDump : PSCmdlet
    {
        private string interfaceName;
        private string pathName;

        [Parameter(Position = 0, Mandatory = true, ParameterSetName = "DefaultSet",
        ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public string Name {
            get { return interfaceName; }
            set { interfaceName = value; }
        }

        [Parameter(Position = 1, Mandatory = true, ParameterSetName = "DefaultSet",
        ValueFromPipelineByPropertyName = true)]
        [ValidateNotNullOrEmpty]
        public string Path {
            get { return pathName; }
            set { pathName = value; }
        }

        protected override void ProcessRecord() {
            if (string.IsNullOrEmpty( pathName)) {
                Exception e = new PSArgumentException("Path parameter is required");
                ErrorRecord err = new ErrorRecord(e, "Invalid input", ErrorCategory.InvalidArgument, null);
                ThrowTerminatingError(err);
            }

            // A null adapter stops here through ThrowTerminatingError before any API object is
            // created.
            QlNic adapter = QlCoApi.GetNic( interfaceName);
            if (adapter == null)
            {
                Exception e = new PSArgumentException("Network interface not found");
                ErrorRecord err = new ErrorRecord(e, "No interface", ErrorCategory.InvalidArgument, null);
                ThrowTerminatingError(err);
            }

            QlCoApi api = new QlCoApi();
            // Passed by ref so GetFirmwareDump can hand back the created file list printed in the
            // result.
            string outFiles = new string('\0', 1040);
            if (api == null || outFiles == null){
                Exception e = new OutOfMemoryException();
                ErrorRecord err = new ErrorRecord( e, "Resource", ErrorCategory.ResourceUnavailable, null);
                ThrowTerminatingError(err);
            }

            api.Initialize();
            // Shown before the blocking dump call so the user sees activity during a wait of
            // possibly minutes.
            WriteProgress( new ProgressRecord( 0, "Taking firmware dump", "Please wait. This operation may take few minutes"));
            // Starts false and is set through ref by GetFirmwareDump; only true adds the reboot
            // note.
            bool reboot = false;
            Error ret = api.GetFirmwareDump( adapter, GetUnresolvedProviderPathFromPSPath( pathName), ref outFiles, ref reboot);
            if (ret != Error.qlco_no_error){
                ThrowTerminatingError(api.GetErrorRecord(ret));
            }

            string result = string.Format("Adapter Name is {0}\nFollowing files are created.\n{1}", adapter.Description, outFiles);
            // The note goes into the output string and to the warning stream, so it still shows
            // when output is captured or discarded.
            if (reboot){
                result += "\nSystem reboot is required";
                WriteWarning( "System reboot is required");
            }
            WriteObject(result);
        }
    }
}
