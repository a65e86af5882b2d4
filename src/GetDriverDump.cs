/*
 * Get-DriverDump cmdlet: for each input record it finds the adapter named by Name, resolves Path
 * to a file-system path and has QlCoApi write the driver dump there. On success it writes one
 * string naming the adapter and the files created; any failure ends the pipeline with a
 * terminating error.
 */
using System;
using System.Net.NetworkInformation;
using System.Management.Automation;

namespace Lannono
{
    [Cmdlet(VerbsCommon.Get, "DriverDump", SupportsShouldProcess = false, DefaultParameterSetName = "DefaultSet")]
    public class GetDriverDump : PSCmdlet
    {
        private string interfaceName;
        private string pathName;

        /// <summary>
        /// Binds from a piped string or from an input object's Name property, so one pipeline can
        /// dump several adapters, one ProcessRecord call each.
        /// </summary>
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

            // ThrowTerminatingError stops the pipeline, so a null adapter never reaches the API
            // calls below.
            QlNic adapter = QlCoApi.GetNic( interfaceName);
            if (adapter == null)
            {
                Exception e = new PSArgumentException("Network interface not found");
                ErrorRecord err = new ErrorRecord(e, "No interface", ErrorCategory.InvalidArgument, null);
                ThrowTerminatingError(err);
            }

            QlCoApi api = new QlCoApi();
            // Passed by ref so GetDriverDump can hand back the list of created files, which the
            // result string prints as is.
            string outFiles = new string('\0', 1040);
            if (api == null || outFiles == null){
                Exception e = new OutOfMemoryException();
                ErrorRecord err = new ErrorRecord( e, "Resource", ErrorCategory.ResourceUnavailable, null);
                ThrowTerminatingError(err);
            }

            api.Initialize();
            // GetUnresolvedProviderPathFromPSPath turns a PowerShell path such as .\dumps into a
            // full file-system path against the current location, without requiring it to exist.
            Error ret = api.GetDriverDump( adapter, GetUnresolvedProviderPathFromPSPath( pathName), ref outFiles);
            if (ret != Error.qlco_no_error){
                ThrowTerminatingError(api.GetErrorRecord(ret));
            }

            string result = string.Format("Adapter Name is {0}\nFollowing files are created.\n{1}", adapter.Description, outFiles);
            WriteObject(result);
        }
    }
}
