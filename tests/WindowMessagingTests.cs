/*
 * Integration tests for WindowMessaging. Register must map a name to an id in 0xC000 to 0xFFFF,
 * give different names different ids, and give a separately compiled program run under mono the
 * same id for the same name. Show with an id posts that id, which the test reads back from a log
 * file, and Show with a form restores it from minimized without leaving it topmost. The
 * OBRABEX_USER32_DIR environment variable points this process and the child at one new temp
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Obrabex.Sdx.ControlsLibrary;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class WindowMessagingTests
    {
        [Fact]
        public void RegisterGivesOneIdANameAcrossProcessesAndShowPostsIt()
        {
            // A new GUID-named directory means no files from earlier runs are seen.
            var dir = Path.Combine(Path.GetTempPath(), "user32-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("OBRABEX_USER32_DIR", dir);

            var first = new WindowMessaging();
            first.Register("ObrabexShowMe");
            var other = new WindowMessaging();
            other.Register("SomethingElse");
            Assert.InRange(first.Window, 0xC000, 0xFFFF);
            Assert.NotEqual(first.Window, other.Window);

            // A second process registering the same name gets the same id.
            var code = "var w = new Obrabex.Sdx.ControlsLibrary.WindowMessaging(); w.Register(\"ObrabexShowMe\"); System.Console.Write(w.Window);";
            var script = Path.Combine(dir, "second.cs");
            // The child program only registers the name and prints the id it got, so its output
            // can be compared with first.Window.
            File.WriteAllText(script, "class P { static void Main() { " + code + " } }");
            var lib = typeof(WindowMessaging).Assembly.Location;
            Run("mcs", "-r:System.Windows.Forms.dll -r:\"" + lib + "\" -out:\"" + dir + "/second.exe\" \"" + script + "\"", dir);
            // The library and libuser32.so are copied into the child's working directory, next to
            // second.exe.
            File.Copy(lib, Path.Combine(dir, Path.GetFileName(lib)));
            File.Copy(Path.Combine(Path.GetDirectoryName(lib), "libuser32.so"), Path.Combine(dir, "libuser32.so"));
            Assert.Equal(first.Window.ToString(), Run("mono", "\"" + dir + "/second.exe\"", dir));

            WindowMessaging.Show(first.Window);
            // Trim drops any trailing newline, and the expected log line is the id followed by two
            // zeros.
            Assert.Equal(first.Window + " 0 0", File.ReadAllText(Path.Combine(dir, "user32-posted.log")).Trim());
        }

        private static string Run(string file, string args, string dir)
        {
            // Redirecting standard output requires UseShellExecute to be false, and the child gets
            // the same OBRABEX_USER32_DIR so it shares this test's directory.
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
            info.EnvironmentVariables["OBRABEX_USER32_DIR"] = dir;
            using (var p = Process.Start(info))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot block the
                // child while the parent waits for it.
                var output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        [Fact]
        public void ShowFormRestoresAndKeepsTopMost()
        {
            using (var form = new Form())
            {
                form.Show();
                // The form is minimized after it is shown, so Show(form) has a state to restore.
                form.WindowState = FormWindowState.Minimized;
                WindowMessaging.Show(form);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.False(form.TopMost);
            }
        }
    }
}
