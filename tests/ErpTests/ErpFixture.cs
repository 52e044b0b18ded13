using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using ErpKernel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ErpTests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free loopback port for the whole run and points the
    /// kernel's config file at it. Each MainFrame gets a database of its own, made from the
    /// program's database script.
    /// </summary>
    public class ErpFixture : IDisposable
    {
        public static readonly string RepoRoot = FindRepoRoot();
        public readonly int Port;
        private readonly Process m_server;
        private readonly string m_dataDir;

        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        public ErpFixture()
        {
            // Forms find their files (Report\*.grf, Printer\) under Application.StartupPath, the folder of
            // the started exe; the test host starts from the SDK's folder, so start "from" bin/ErpKernel.exe,
            // in bin/ as the README's start command does.
            mono_runtime_set_main_args(1, new string[] { Path.Combine(RepoRoot, "bin", "ErpKernel.exe") });
            Environment.CurrentDirectory = Path.Combine(RepoRoot, "bin");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_dataDir = Path.Combine(Path.GetTempPath(), "erp-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dataDir);
            ProcessStartInfo info = new ProcessStartInfo("dotnet");
            info.Arguments = string.Format("\"{0}\" --port {1} --data \"{2}\" --create \"{3}\"",
                Path.Combine(RepoRoot, "bin", "SqlServerStub", "SqlServerStub.dll"), Port, m_dataDir,
                Path.Combine(RepoRoot, "ErpKernel", "Database", "ErpDatabase.sql"));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            m_server = Process.Start(info);
            string line;
            while ((line = m_server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening"))
            {
            }
            Assert.NotNull(line);
        }

        /// <summary>
        /// A main window on a new database, with strUser logged in, as Program.Main leaves it
        /// before Application.Run.
        /// </summary>
        public MainFrame NewMainFrame(string strUser = "admin")
        {
            string config = typeof(MainFrame).Assembly.Location + ".config";
            File.Copy(Path.Combine(RepoRoot, "ErpKernel", "App.config"), config, true);
            File.WriteAllText(config, File.ReadAllText(config)
                .Replace("127.0.0.1,14330", "127.0.0.1," + Port)
                .Replace("value=\"erp\"", "value=\"t" + Guid.NewGuid().ToString("N") + "\""));
            MainFrame frame = new MainFrame(23);
            frame.m_iNeedDatabaseVer = 2;
            frame.m_iVersion = 5;
            frame.m_iSystemClass = 23;
            frame.m_strErpUserID = strUser;
            frame.m_context.ErpUserID = strUser;
            return frame;
        }

        public void Dispose()
        {
            if (!m_server.HasExited)
            {
                m_server.Kill();
            }
            m_server.WaitForExit();
            Directory.Delete(m_dataDir, true);
        }

        private static string FindRepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "ErpSystem.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }
    }

    [CollectionDefinition("erp")]
    [DriveDialogs]
    public class ErpCollection : ICollectionFixture<ErpFixture>
    {
    }
}
