/*
 * Checks the three ways ExecuteSystemCommand runs a program: synchronously with exit code and
 * captured standard output, failing with Win32Exception when the program does not exist, and
 * asynchronously without waiting for it to finish.
 */
using System;
using System.ComponentModel;
using System.IO;
using LorroTia;
using Xunit;

namespace LorroTia.Tests
{
    public class ExecuteSystemCommandTests
    {
        [Fact]
        public void ExecuteExpandsThePathAndReturnsExitCodeAndStandardOutput()
        {
            Environment.SetEnvironmentVariable("LORROTIA_BIN", "/bin");
            int rc = 0;
            string stdout = null;

            // The shell writes hello to stdout and oops to stderr, then exits with 3. The expected
            // stdout of exactly "hello\n" shows that stderr is kept out of the captured text.
            ExecuteSystemCommand.Execute("%LORROTIA_BIN%/sh", "-c \"echo hello; echo oops 1>&2; exit 3\"", ref rc, ref stdout);

            Assert.Equal(3, rc);
            Assert.Equal("hello\n", stdout);
        }

        [Fact]
        public void ExecuteOfAMissingProgramThrows()
        {
            int rc = 0;
            string stdout = null;
            Assert.Throws<Win32Exception>(() => ExecuteSystemCommand.Execute("/no/such/program", "", ref rc, ref stdout));
        }

        [Fact]
        public void ExecuteAsyncReturnsWhileTheProgramGoesOnRunning()
        {
            string marker = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            ExecuteSystemCommand.ExecuteAsync("/bin/sh", "-c \"sleep 1; touch " + marker + "\"");

            // The child sleeps a second before touching the marker, so the file being absent here
            // shows that ExecuteAsync returned first.
            Assert.False(File.Exists(marker));
            Assert.True(WMIQueryTests.WaitForFile(marker));
            File.Delete(marker);
        }
    }
}
