using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace BridaVio.Tests
{
    public class HelperTests
    {
        [Fact]
        public void BridaVioHelperPingsTheHostsAndResolvesTheQueue()
        {
            using var run = new HelperRun();
            run.Touch("127.0.0.1");
            run.Touch("localhost");
            run.Touch("nohost.invalid");
            run.Touch(@"temp\unknownIP\localhost.txt");
            run.Touch(@"temp\_running.flag");

            // as the main program starts it: "<data folder>" newmode
            Process helper = HelperRun.Start("BridaVioHelper.exe", "\"" + run.DataFolder + "\" newmode");
            try
            {
                Assert.True(HelperRun.WaitFor(() => run.Read(@"temp\127.0.0.1.txt") != null && run.Read(@"temp\localhost.txt") != null
                    && run.Read(@"temp\nohost.invalid.txt") != null && run.Read(@"temp\unknownIP\localhost.txt") != "", 20));
                Assert.StartsWith("Bytes=32 Zeit=", run.Read(@"temp\127.0.0.1.txt"));
                Assert.StartsWith("Bytes=32 Zeit=", run.Read(@"temp\localhost.txt"));
                Assert.Equal("Timeout", run.Read(@"temp\nohost.invalid.txt"));
                Assert.True(IPAddress.IsLoopback(IPAddress.Parse(run.Read(@"temp\unknownIP\localhost.txt"))));

                System.IO.File.Delete(run.PathOf(@"temp\_running.flag"));
                Assert.True(helper.WaitForExit(10000));
            }
            finally
            {
                if (!helper.HasExited) helper.Kill();
            }
        }

        [Fact]
        public void BridaVioHelperEndsAtOnceWithoutAFolder()
        {
            Process helper = HelperRun.Start("BridaVioHelper.exe", "");
            Assert.True(helper.WaitForExit(10000));
        }

        [Fact]
        public void BridaVioHelperIdlesWhilePausedAndEndsWithoutTheMainProgram()
        {
            Process helper;
            string folder;
            using (var run = new HelperRun())
            {
                run.Touch("127.0.0.1");
                run.Touch(@"temp\_paused.flag");
                folder = run.DataFolder;
                helper = HelperRun.Start("BridaVioHelper.exe", "\"" + folder + "\" newmode");
                Assert.False(helper.WaitForExit(3000));
                Assert.Null(run.Read(@"temp\127.0.0.1.txt"));
                // the stand-in main program ends with the run; the helper follows
            }
            try
            {
                Assert.True(helper.WaitForExit(10000));
            }
            finally
            {
                if (!helper.HasExited) helper.Kill();
            }
        }

        [Fact]
        public void BridaVioTcpHelperChecksThePortObjectsThroughPortCheck()
        {
            using var run = new HelperRun();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int open = ((IPEndPoint)listener.LocalEndpoint).Port;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            run.Touch(@"Objects\127.0.0.1-" + open + "-tcpport");
            run.Touch(@"Objects\127.0.0.1-" + closed + "-tcpport");
            run.Touch(@"temp\_running.flag");

            Process helper = HelperRun.Start("BridaVioTcpHelper.exe", "\"" + run.DataFolder + "\"");
            try
            {
                string openResult = @"temp\127.0.0.1-" + open + "-tcpport.txt";
                string closedResult = @"temp\127.0.0.1-" + closed + "-tcpport.txt";
                Assert.True(HelperRun.WaitFor(() => run.Read(openResult) != null && run.Read(closedResult) != null, 20));
                Assert.StartsWith("Bytes=32 Zeit=", run.Read(openResult));
                Assert.Equal("Timeout", run.Read(closedResult));
                Assert.True(HelperRun.WaitFor(() => System.IO.Directory.GetFiles(run.PathOf(@"temp\RunningPortChecks")).Length == 0, 10));
            }
            finally
            {
                System.IO.File.Delete(run.PathOf(@"temp\_running.flag"));
                if (!helper.WaitForExit(10000)) helper.Kill();
                listener.Stop();
            }
        }
    }
}
