/*
 * Checks Logger against real files under a fresh temporary folder for each test. The tests cover
 * the start header, writes from many threads at once, the size limit LogHeader enforces before
 * writing, and how a bad format string is handled.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using LorroTia;
using Xunit;

namespace LorroTia.Tests
{
    public class LoggerTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            // Deletes the whole per-test folder. Every test creates it, either directly or through
            // LogHeader.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void LogHeaderCreatesTheFolderAndNamesProductVersionAndBuildTime()
        {
            string path = Path.Combine(_dir, "sub", "lorro.log");

            Logger.LogHeader(path, "Lorro");
            Logger.Write(path, "first line");

            string text = File.ReadAllText(path);
            Assert.Contains("Lorro started. Version=" + Logger.Version + Environment.NewLine + "Buildtime: " + Logger.BuildTime, text);
            Assert.Contains(": first line", text);
            Assert.Matches(@"^\d+\.\d+\.\d+\.\d+$", Logger.Version);
            DateTime built;
            Assert.True(DateTime.TryParse(Logger.BuildTime, out built));

            string plain = Guid.NewGuid() + ".log";
            // A bare file name with no folder part must also work. It lands in the working
            // directory, so it is deleted here instead of by Dispose.
            Logger.LogHeader(plain, "Lorro");
            Assert.Contains("Lorro started.", File.ReadAllText(plain));
            File.Delete(plain);
        }

        [Fact]
        public void WritesFromSeveralThreadsAtOnceAreAllKept()
        {
            Directory.CreateDirectory(_dir);
            string path = Path.Combine(_dir, "threads.log");

            Task[] tasks = new Task[4];
            for (int t = 0; t < tasks.Length; t++)
            {
                tasks[t] = Task.Factory.StartNew(() =>
                {
                    for (int i = 0; i < 100; i++)
                    {
                        Logger.Write(path, "line");
                        Logger.WriteFormat(path, "line {0}", i);
                    }
                }, TaskCreationOptions.LongRunning);
            }
            Task.WaitAll(tasks);

            // Four tasks each make 100 passes with two writes per pass, so 4 × 100 × 2 = 800 lines
            // show that no write was lost or merged with another.
            Assert.Equal(800, File.ReadAllLines(path).Length);
        }

        [Fact]
        public void LogHeaderDeletesOnlyAFileOverTheLimit()
        {
            Directory.CreateDirectory(_dir);
            string atLimit = Path.Combine(_dir, "at.log");
            string over = Path.Combine(_dir, "over.log");
            using (FileStream fs = File.Create(atLimit)) fs.SetLength(10000000);
            // One file sits exactly at 10,000,000 bytes and one sits a byte over, pinning the
            // boundary of the limit.
            using (FileStream fs = File.Create(over)) fs.SetLength(10000001);

            Logger.LogHeader(atLimit, "Lorro");
            Logger.LogHeader(over, "Lorro");

            // The file at the limit is kept and grows by the header. The file over the limit is
            // replaced by a fresh header under 1000 bytes.
            Assert.True(new FileInfo(atLimit).Length > 10000000);
            Assert.True(new FileInfo(over).Length < 1000);
        }

        [Fact]
        public void WriteFormatFillsArgumentsAndNotesABadFormat()
        {
            Directory.CreateDirectory(_dir);
            string path = Path.Combine(_dir, "format.log");

            Logger.WriteFormat(path, "disk {0} at {1}%", "C", 93);
            // Placeholder {1} with only one argument makes formatting throw. Logger is expected to
            // log a note naming the format instead of failing.
            Logger.WriteFormat(path, "broken {1}", "only one");

            string text = File.ReadAllText(path);
            Assert.Contains("disk C at 93%", text);
            Assert.Contains("Caught a FormatException while trying to write: broken {1}", text);
        }
    }
}
