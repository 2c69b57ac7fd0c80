/*
 * Launches programs in three ways. Execute runs a local program, waits for it and captures its
 * standard output and exit code. ExecuteAsync starts a local program and returns at once. The WMI
 * methods call Win32_Process.Create on a named machine, either waiting for the Create result or
 * handing it to an observer and returning. Local paths have environment variables expanded first;
 * the WMI methods send path and args joined by one space as the command line.
 */
using System;
using System.Diagnostics;
using System.Management;


namespace LorroTia
{
    public class ExecuteSystemCommand
    {
        /// <summary>
        /// This is a blocking command
        /// </summary>
        public static void Execute(string path, string args, ref int rc, ref string stdout)
        {
            // Because these are ref parameters, the caller's variables already hold -1 and an
            // empty string if Start or a read throws.
            rc = -1;
            stdout = "";

            // Start the child process.
            Process p = null;
            path = Environment.ExpandEnvironmentVariables(path);
            try
            {
                p = new Process();

                // Redirect the output stream of the child process.
                p.StartInfo.FileName = path;
                p.StartInfo.Arguments = args;

                // launch as no window
                p.StartInfo.CreateNoWindow = true;

                // We can only do this if we are not using shellexecute
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = false;
                p.StartInfo.RedirectStandardOutput = true;

                // Do not wait for the child process to exit before
                // reading to the end of its redirected stream.
                // Read the output stream first and then wait.

                p.Start();
                // Draining the pipe before WaitForExit keeps the child from blocking on a full
                // output buffer, which would leave both processes waiting on each other.
                stdout = p.StandardOutput.ReadToEnd();
                p.WaitForExit();

                rc = p.ExitCode;
                stdout += p.StandardOutput.ReadToEnd();

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                p.Dispose();
            }

            return; // success
        }


        /// <summary>
        /// This is a non-blocking command
        /// </summary>
        public static void ExecuteAsync(string path, string args)
        {
            // Start the child process.
            Process p = null;
            path = Environment.ExpandEnvironmentVariables(path);
            try
            {
                p = new Process();

                p.StartInfo.FileName = path;
                p.StartInfo.Arguments = args;

                p.StartInfo.CreateNoWindow = false;

                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = false;
                p.StartInfo.RedirectStandardOutput = false;

                p.Start();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Disposing only releases this process handle; the started program keeps running.
                p.Dispose();
            }

            return; // success
        }



        /// <summary>
        /// THis is a blocking command
        /// </summary>
        public static void ExecuteThroughWMI(string system, string path, string args, ref int rc)
        {            
            ConnectionOptions options = new ConnectionOptions();
            // The remote call runs under the caller's identity with privileges enabled; Connect
            // throws if the machine cannot be reached or access is refused.
            options.Impersonation = ImpersonationLevel.Impersonate;
            options.EnablePrivileges = true;

            ManagementScope scope =
                new ManagementScope(string.Format(@"\\{0}\ROOT\CIMV2", system), options);
            scope.Connect();

            ObjectGetOptions objectGetOptions = new ObjectGetOptions();
            ManagementPath managementPath = new ManagementPath("Win32_Process");
            ManagementClass processClass = new ManagementClass(scope, managementPath, objectGetOptions);

            ManagementBaseObject inParams = processClass.GetMethodParameters("Create");

            inParams["CommandLine"] = path + " " + args;

            ManagementBaseObject outParams = processClass.InvokeMethod("Create", inParams, null);
            // rc is the return value of the Create call, 0 on success, not the exit code of the
            // launched program; the method returns once the process is created, not when it ends.
            rc = Int32.Parse(outParams["returnValue"].ToString());
        }

        public static void ExecuteThroughWMIAsyncNoWait(string system, string path, string args)
        {
            ConnectionOptions options = new ConnectionOptions();
            options.Impersonation = ImpersonationLevel.Impersonate;
            options.EnablePrivileges = true;

            ManagementScope scope =
                new ManagementScope(string.Format(@"\\{0}\ROOT\CIMV2", system), options);
            scope.Connect();

            ObjectGetOptions objectGetOptions = new ObjectGetOptions();
            ManagementPath managementPath = new ManagementPath("Win32_Process");
            ManagementClass processClass = new ManagementClass(scope, managementPath, objectGetOptions);

            ManagementBaseObject inParams = processClass.GetMethodParameters("Create");

            inParams["CommandLine"] = path + " " + args;

            ManagementOperationObserver outParamObserver = new ManagementOperationObserver();
            // The observer has no handlers attached, so this returns without waiting, and the
            // Create result is never examined.
            processClass.InvokeMethod(outParamObserver, "Create", inParams, null);
        }
    }
}
