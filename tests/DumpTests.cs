/*
 * Loads the built module into a hosted PowerShell and runs Get-DriverDump and Get-FirmwareDump
 * against the loopback interface lo, writing into a fresh temporary directory. Each test gets its
 * own shell from Shell() and checks the returned text, the dump files on disk, the error records
 * thrown, or the reboot warning.
 */
using System.IO;
using System.Management.Automation;
using Xunit;

namespace Lannono.Tests
{
    // Imports the built Lannono.dll into a hosted PowerShell and runs the cmdlets as a user does.
    public class DumpTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test writes into its own temporary
        /// directory.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory("lannono").FullName;

        private static PowerShell Shell() {
            PowerShell ps = PowerShell.Create();
            ps.AddCommand("Import-Module").AddParameter("Name", typeof(GetDriverDump).Assembly.Location).Invoke();
            // Invoke has already run the import; clearing removes Import-Module so that the
            // commands a test adds start a new pipeline.
            ps.Commands.Clear();
            return ps;
        }

        /// <summary>
        /// Expects output such as "Adapter Name is lo\nFollowing files are created.\n&lt;path&gt;",
        /// so index 2 is the first created file, which must exist.
        /// </summary>
        private static string CreatedFile(string result) {
            string[] lines = result.Split('\n');
            Assert.Equal("Following files are created.", lines[1]);
            Assert.True(File.Exists(lines[2]), lines[2]);
            return lines[2];
        }

        [Fact]
        public void DriverDumpTakesEachPipedName() {
            using PowerShell ps = Shell();
            // Two piped names give two results, one for each pipeline input.
            var results = ps.AddScript("'lo', 'lo' | Get-DriverDump -Path $args[0]").AddArgument(dir).Invoke();

            Assert.Equal(2, results.Count);
            foreach (PSObject result in results) {
                Assert.StartsWith("Adapter Name is lo\n", (string)result.BaseObject);
                Assert.StartsWith(dir, CreatedFile((string)result.BaseObject));
            }
        }

        [Fact]
        public void RelativePathIsTakenFromShellLocation() {
            using PowerShell ps = Shell();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            // sub must resolve against the shell location set by Set-Location for both cmdlets.
            var results = ps.AddScript("Set-Location $args[0]; Get-DriverDump lo sub; Get-FirmwareDump lo sub").AddArgument(dir).Invoke();

            Assert.Equal(2, results.Count);
            foreach (PSObject result in results) {
                Assert.StartsWith(Path.Combine(dir, "sub"), CreatedFile((string)result.BaseObject));
            }
        }

        [Fact]
        public void UnknownInterfaceIsTerminatingError() {
            using PowerShell ps = Shell();
            ps.AddCommand("Get-DriverDump").AddParameter("Name", "no-such-nic").AddParameter("Path", dir);

            var e = Assert.Throws<CmdletInvocationException>(() => ps.Invoke());
            Assert.Equal("Network interface not found", e.Message);
        }

        [Fact]
        public void MissingDirectoryIsPathInvalid() {
            using PowerShell ps = Shell();
            ps.AddCommand("Get-DriverDump").AddParameter("Name", "lo").AddParameter("Path", Path.Combine(dir, "missing"));

            var e = Assert.Throws<CmdletInvocationException>(() => ps.Invoke());
            // The id joins the code name that GetErrorRecord uses with the cmdlet's type name;
            // InvalidArgument is the category GetErrorRecord gives qlco_error_path_invalid.
            Assert.Equal("qlco_error_path_invalid,Lannono.GetDriverDump", e.ErrorRecord.FullyQualifiedErrorId);
            Assert.Equal(ErrorCategory.InvalidArgument, e.ErrorRecord.CategoryInfo.Category);
        }

        [Fact]
        public void FirmwareDumpOfLiveAdapterAsksForReboot() {
            using PowerShell ps = Shell();
            var results = ps.AddCommand("Get-FirmwareDump").AddParameter("Name", "lo").AddParameter("Path", dir).Invoke();

            string result = (string)Assert.Single(results).BaseObject;
            Assert.StartsWith("Adapter Name is lo\n", result);
            Assert.EndsWith("firmware.dmp", CreatedFile(result));
            // The reboot notice must be both the last output line and a warning.
            Assert.EndsWith("\nSystem reboot is required", result);
            Assert.Equal("System reboot is required", Assert.Single(ps.Streams.Warning).Message);
        }
    }
}
