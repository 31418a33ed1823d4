using System;
using System.IO;
using System.Xml;
using NETCommon.App;
using NETCommon.DataAccessLayer;
using NETCommon.Shell;
using NETCommon.Variables;
using Xunit;

namespace renteBex.Tests.NETCommon
{
    public class NETCommonTests
    {
        [Fact]
        public void CommandLineReadsTheSwitchesOfTheClientStart()
        {
            var cmd = new CommandLine(new[] { "/configfile:C:\\cfg\\my.xml", "/CONFIGREADONLY=1", "-processfile=\"/tmp/in.pdf\"", "/reset" });

            Assert.Equal("C:\\cfg\\my.xml", cmd.GetString("configfile", ""));
            Assert.Equal(1, cmd.GetInt32("configreadonly", 0));
            Assert.Equal("/tmp/in.pdf", cmd.GetString("processfile", ""));
            Assert.True(cmd.IsOptionExists("reset"));
            Assert.False(cmd.IsOptionExists("restart"));
            Assert.Equal(7, new CommandLine(new[] { "/configreadonly=yes" }).GetInt32("configreadonly", 7));
        }

        [Fact]
        public void SafeFileHelpersWorkOnExistingAndMissingPaths()
        {
            string root = Path.Combine(Path.GetTempPath(), "renteBexTests_nc_" + Path.GetRandomFileName());
            string folder = Path.Combine(root, "a", "b");
            string src = Path.Combine(folder, "src.txt"), dst = Path.Combine(root, "dst.txt");

            Assert.True(FileName.SafeCreateFolder(folder));
            File.WriteAllText(src, "x");
            Assert.False(FileName.SafeFileExists(dst));
            Assert.False(FileName.SafeFileExists(null));
            Assert.True(FileName.SafeCopyFile(src, dst, true));
            Assert.Equal(Path.Combine(root, "dst (1).txt"), FileName.GetUniquePath(dst));
            Assert.True(FileName.SafeMoveFile(src, Path.Combine(root, "moved.txt")));
            Assert.False(FileName.SafeFileExists(src));
            Assert.False(FileName.SafeMoveFile(src, dst));
            Assert.False(FileName.SafeDeleteFile(src));

            Assert.True(FileName.SafeDeleteFolder(root, true));
            Assert.False(FileName.SafeFolderExists(root));
            Assert.False(FileName.SafeDeleteFolder(root, true));
        }

        [Fact]
        public void VariableSolverReplacesKnownVariablesAndSolveToEmptyOnes()
        {
            var solver = new VariableSolver(true);
            solver["FileName"] = "in/voice";

            Assert.Equal("in/voice 100% %NOPE%", solver.Solve("%FILENAME% 100% %NOPE%"));
            Assert.Equal("in_voice.xml", solver.Solve("%FILENAME%.xml", "_", true));
            Assert.Equal(Environment.MachineName, solver.Solve("%WSNAME%"));

            string[] old = VariableSolver.SolveToEmpty;
            VariableSolver.SolveToEmpty = new[] { "template" };
            try
            {
                Assert.Equal("[]", solver.Solve("[%TEMPLATE%]"));
            }
            finally
            {
                VariableSolver.SolveToEmpty = old;
            }
        }

        class Item : XmlDataObject
        {
            public string Name;
            public DateTime When;

            public override void ReadFromXml(XmlElement el)
            {
                var rw = new ElementRW(el);
                Name = rw.GetString("name");
                When = rw.GetDateTime("when");
            }

            public override void WriteToXml(XmlWriter writer, bool writeElement)
            {
                using (var rw = new ElementRW(writer, writeElement ? "item" : ""))
                {
                    rw.WriteString("name", Name);
                    rw.WriteDateTime("when", When);
                }
            }
        }

        class Items : XmlDataObjectsEx<Item>
        {
            protected override string ElementName { get { return "item"; } }
            protected override string CollectionName { get { return "items"; } }
            public override Item CreateElement() { return new Item(); }
        }

        [Fact]
        public void XmlDataObjectCollectionRoundTripsThroughAFile()
        {
            var when = new DateTime(2024, 5, 17, 13, 45, 10);
            var items = new Items();
            items.Add(new Item { Name = "first", When = when });
            items.Add(new Item { Name = "second" });
            string file = Path.Combine(Path.GetTempPath(), "renteBexTests_nc_" + Path.GetRandomFileName() + ".xml");
            items.ToFile(file);

            var read = new Items();
            read.FromFile(file);
            File.Delete(file);

            Assert.Equal(2, read.Count);
            Assert.Equal("first", read[0].Name);
            Assert.Equal(when, read[0].When);
            Assert.Equal("second", read[1].Name);
        }

        [Fact]
        public void OneInstanceFindsNoOtherInstance()
        {
            Assert.False(OneInstance.ActivateAnotherInstance("renteBexTests_" + Guid.NewGuid().ToString("N"), IntPtr.Zero, false));
        }
    }
}
