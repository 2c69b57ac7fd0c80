using System;
using System.Threading;
using System.IO;
using System.Text;
using System.Reflection;



namespace LorroTia
{
    /// <summary>
    /// All members are static; the private constructor stops instances being made.
    /// </summary>
    public sealed class Logger
    {
        /// <summary>
        /// The limit is in bytes: 10,000,000 is ten decimal megabytes, below 10 MiB.
        /// </summary>
        const int kMaxFileSizeInBytes = 10000000; // not MB, 10MB

        // One write at a time, so threads logging to the same file do not collide on opening it.
        static readonly object s_lock = new object();

        // usage: logger.Write( "filename", "data");
        private Logger()
        {
        }

        /// <summary>
        /// Reads the file version of this assembly, not of the calling program.
        /// </summary>
        public static string Version
        {
            get
            {
                string result = "Version Unknown";

                // Obtain the assembly type & version info from assembly attributes
                Assembly assembly = Assembly.GetExecutingAssembly();
                Object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);

                if (attributes.Length > 0)
                {
                    AssemblyFileVersionAttribute fileversion = (AssemblyFileVersionAttribute)attributes[0];
                    result = fileversion.Version;                        
                }

                return result;
            }
        }


        /// <summary>
        /// Returns the informational version text; any build time shown is only what was stored in
        /// that attribute.
        /// </summary>
        public static string BuildTime
        {
            get
            {
                string result = "Buildtime Unknown";

                // Obtain the assembly type & version info from assembly attributes
                Assembly assembly = Assembly.GetExecutingAssembly();

                // to get the build time
                // http://www.codeproject.com/KB/cs/Build_Time.aspx
                Object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), true);

                if (attributes.Length > 0)
                {
                    AssemblyInformationalVersionAttribute version = (AssemblyInformationalVersionAttribute)attributes[0];
                    result = version.InformationalVersion;
                }

                return result;
            }
        }




        /// <summary>
        /// Starts a session in the log file, deleting a file over the size limit first so it does
        /// not grow without bound.
        /// </summary>
        public static void LogHeader(string path, string productname)
        {
            path = Environment.ExpandEnvironmentVariables(path);
            if (File.Exists(path))
            {
                FileInfo fi = new FileInfo(path);
                if (fi.Length > kMaxFileSizeInBytes)
                {
                    try
                    {
                        // A failed delete is ignored; logging then keeps appending to the
                        // oversized file.
                        File.Delete(path);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // ensure directory exists - file does not yet exist
                string dir = Path.GetDirectoryName(path);
                // Only checked when the file is missing; if the file exists its directory must
                // too. A plain file name has no directory part and goes in the current folder.
                if (dir.Length > 0 && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendFormat("{0} started. Version={1}", productname, Version);
            sb.AppendLine();
            sb.AppendFormat("Buildtime: {0}", BuildTime);


            Write(path, sb.ToString());
            return;
        }

        public static void Write(string filename, string data)
        {
            Write(filename, data, true);
        }

        public static void Write(string filename, string data, bool format)
        {
            try
            {
                string tmpFilename = Environment.ExpandEnvironmentVariables(filename);
                // Opens in append mode each call, creating the file if needed; each write opens
                // and closes the file, one thread at a time.
                lock (s_lock)
                using (StreamWriter sw = new StreamWriter(tmpFilename, true))
                {
                    if (format)
                    {
                        // Prefix is local date, local long time, then managed thread id, each
                        // followed by a colon before the data.
                        sw.WriteLine("{0} {1}: {2}: {3}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), Thread.CurrentThread.ManagedThreadId, data);
                    }
                    else
                    {
                        sw.WriteLine(data);
                    }

                    sw.Close();
                }
            }
            catch (System.UnauthorizedAccessException)
            { 
                // Attempting to write to a file you dont have the rights to should not cause the system to stop!
            }
        }

        /// <summary>
        /// data is a composite format string filled from args.
        /// </summary>
        public static void WriteFormat(string filename, string data, params object[] args)
        {
            WriteFormat(filename, data, true, args);
        }

        public static void WriteFormat(string filename, string data, bool format, params object[] args)
        {
            try
            {
                string tmpFilename = Environment.ExpandEnvironmentVariables(filename);
                lock (s_lock)
                using (StreamWriter sw = new StreamWriter(tmpFilename, true))
                {
                    if (format)
                    {
                        sw.Write("{0} {1}: {2}:", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), Thread.CurrentThread.ManagedThreadId);
                        // The prefix is written with Write and the message with WriteLine, so both
                        // end up on one line.
                        sw.WriteLine(data, args);
                    }
                    else
                    {
                        sw.WriteLine(data, args);
                    }

                    sw.Close();
                }
            }
            catch (FormatException fioe)
            {
                string tmpFilename = Environment.ExpandEnvironmentVariables(filename);
                lock (s_lock)
                using (StreamWriter sw = new StreamWriter(tmpFilename, true))
                {
                    sw.Write("Caught a FormatException while trying to write: {0}", data);
                    sw.Write("Exception is: {0}", fioe);
                    sw.Close();
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                // Attempting to write to a file you dont have the rights to should not cause the system to stop!
            }


        }
    }
}
