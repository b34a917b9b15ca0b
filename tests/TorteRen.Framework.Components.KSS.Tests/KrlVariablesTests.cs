using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Landalia.Reactive.FileSystem;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.Components.KSS.KrlVariables;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.Variable;
using Xunit;
using ObjectIds = NormeTra.UaBase.ObjectIds;

namespace TorteRen.Framework.Components.KSS.Tests
{
    /// The KRL parser fills one repository for the whole process, so the tests that parse data lists run one at a time.
    [CollectionDefinition("KRL model")]
    public class KrlModelCollection
    {
    }

    [Collection("KRL model")]
    public class KrlVariablesTests
    {
        private const string ConfigDat = "&ACCESS RV\r\nDEFDAT  $CONFIG\r\n;FOLD CELL\r\n; parts in the cell\r\nDECL INT CELL_COUNT=3\r\nDECL CHAR CELL_MARK=\"X\"\r\n" +
                                         "DECL E6POS HOME={X 1.0,Y 2.0,Z 3.0,A 0.0,B 90.0,C 0.0,S 2,T 10,E1 0.0,E2 0.0,E3 0.0,E4 0.0,E5 0.0,E6 0.0}\r\n" +
                                         "DECL REAL OFFSETS[3]\r\nOFFSETS[1]=1.5\r\nOFFSETS[3]=-2.0\r\nDECL CHAR CELL_NAME[16]\r\nCELL_NAME[]=\"Cell 'H41'\"\r\n;ENDFOLD\r\nENDDAT\r\n";

        [Fact]
        public void ADataList_ExposesItsGlobalVariables_WhoseValuesAreReadFromTheController()
        {
            string root = KssTestServer.NewRoot();
            File.WriteAllText(Path.Combine(KssTestServer.Folder(root, KnownFolder.KRL_VAR_MIRROR, "R1", "System"), "$CONFIG.DAT"), ConfigDat);

            using (KssTestServer server = KssTestServer.Start(root, new[] { typeof(KrlVariableSource) },
                (typeof(InMemoryVariablesStructureProvider), KssTestServer.Config(("StartPath", "krlVar:/R1"), ("BrowseName", "KrlVariables")))))
            {
                server.Controller.Write("CELL_COUNT", "7");
                server.Controller.Write("HOME", "{E6POS: X 1.5, Y 2.0, Z 3.0, A 0.0, B 90.0, C 0.0, S 'B010', T 10, E1 0.0, E2 0.0, E3 0.0, E4 0.0, E5 0.0, E6 0.0}");
                server.Controller.Write("OFFSETS", "1.5, 0.25, -2.0");
                server.Controller.Write("CELL_NAME", "\"Cell 'H41'\"");

                NodeId config = WaitForChild(server, "KrlVariables", "System", "$CONFIG");
                Assert.Equal(new[] { "CELL_COUNT", "CELL_MARK", "CELL_NAME[]", "HOME", "OFFSETS[]" }, server.Browse(config).Where(reference => reference.NodeClass == NodeClass.Variable && reference.BrowseName.Name != "NodeVersion").Select(reference => reference.BrowseName.Name).OrderBy(name => name, StringComparer.Ordinal));

                Assert.Equal(7, server.Read(server.Child(config, "CELL_COUNT")).WrappedValue.ToInt32());
                Assert.Equal("Cell A", server.Read(server.Child(config, "CELL_NAME[]")).Value);
                E6Pos home = (E6Pos)server.Read(server.Child(config, "HOME")).WrappedValue.ToExtensionObject().Body;
                Assert.Equal(1.5, home.CartesianCoordinates.X, 3);
                Assert.Equal(90.0, home.Orientation.B, 3);
                Assert.Equal(2, home.Status);
                Assert.Equal(new[] { 1.5f, 0.25f, -2.0f }, (float[])server.Read(server.Child(config, "OFFSETS[]")).Value);
            }
        }

        [Fact]
        public void AnAdsValueString_BecomesTheVariantOfTheDeclaredType()
        {
            string root = KssTestServer.NewRoot();
            File.WriteAllText(Path.Combine(KssTestServer.Folder(root, KnownFolder.KRL_VAR_MIRROR, "R1", "System"), "$CONFIG.DAT"), ConfigDat);

            using (KssTestServer server = KssTestServer.Start(root, new[] { typeof(KrlVariableSource) }))
            {
                IDataSourceRepository repository = server.Container.GetInstance<IDataSourceRepository>();
                IValueConverter<KrlVariableSourceProfile> converter = server.Container.GetInstance<IValueConverter<KrlVariableSourceProfile>>();
                IVariableInfo Variable(string name) => repository.GetVariable(KrlVariableSourceProfile.Instance.CreateAddress("@", name)).GetRootVariableInfo();

                // An enumeration literal of the system data list $OPERATE: MODE_OP T1, T2, AUT, EX ... numbers from 1.
                DataValue mode = converter.ConvertToDataValue(Variable("$MODE_OP"), "#AUT");
                Assert.Equal(3, mode.WrappedValue.ToInt32());
                Assert.Equal(BuiltInType.Enumeration, mode.WrappedValue.TypeInfo.BuiltInType);

                // A structure of a predefined type, with a nested structure and a hexadecimal integer.
                DataValue load = converter.ConvertToDataValue(Variable("$LOAD_C"), "{LOAD: M 12.5, CM {X 1.0, Y 2.0, Z 3.0, A 0.0, B 0.0, C 0.0}, J {X 0.1, Y 0.2, Z 0.3}}");
                LoadData loadData = (LoadData)load.WrappedValue.ToExtensionObject().Body;
                Assert.Equal(12.5, loadData.Mass, 3);
                Assert.Equal(3.0, loadData.CenterOfMass.CartesianCoordinates.Z, 3);
                Assert.True(StatusCode.IsGood(load.StatusCode));

                // Fewer values than the array holds: the read is marked uncertain.
                DataValue offsets = converter.ConvertToDataValue(Variable("OFFSETS[]"), "1.5 'H2'");
                Assert.Equal(new[] { 1.5f, 2.0f, 0.0f }, (float[])offsets.Value);
                Assert.True(StatusCode.IsUncertain(offsets.StatusCode));

                // A CHAR holds one character.
                Assert.Equal("Y", converter.ConvertToDataValue(Variable("CELL_MARK"), "\"Y\"").Value);

                // Text the grammar does not accept is refused.
                Assert.ThrowsAny<Exception>(() => converter.ConvertToDataValue(Variable("CELL_COUNT"), "{X 1"));
            }
        }

        [Fact]
        public void ASignalAndAConstant_CannotBeWritten_WhileAVariableCan()
        {
            string root = KssTestServer.NewRoot();
            File.WriteAllText(Path.Combine(KssTestServer.Folder(root, KnownFolder.KRL_VAR_MIRROR, "R1", "System"), "$CONFIG.DAT"),
                ConfigDat.Replace(";ENDFOLD", "SIGNAL GRIPPER_OPEN $IN[1]\r\nDECL CONST INT MAX_PARTS=5\r\n;ENDFOLD"));

            using (KssTestServer server = KssTestServer.Start(root, new[] { typeof(KrlVariableSource) }))
            {
                IDataSourceRepository repository = server.Container.GetInstance<IDataSourceRepository>();
                IVariableInfo Variable(string name) => repository.GetVariable(KrlVariableSourceProfile.Instance.CreateAddress("@", name)).GetRootVariableInfo();

                Assert.False(Variable("GRIPPER_OPEN").CanBeWrite);
                Assert.False(Variable("MAX_PARTS").CanBeWrite);
                Assert.True(Variable("CELL_COUNT").CanBeWrite);
            }
        }

        [Fact]
        public void ARenamedModule_IsRemovedUnderItsOldName()
        {
            string root = KssTestServer.NewRoot();
            string program = KssTestServer.Folder(root, KnownFolder.KRL_VAR_MIRROR, "R1", "Program");
            File.WriteAllText(Path.Combine(program, "CELL.DAT"), "&ACCESS RV\r\nDEFDAT  CELL PUBLIC\r\nDECL INT PARTS=3\r\nENDDAT\r\n");

            using (KssTestServer server = KssTestServer.Start(root, new[] { typeof(KrlVariableSource) }))
            {
                KrlVariablesDataRepository repository = (KrlVariablesDataRepository)server.Container.GetInstance<IDataRepository<KrlVariableSourceProfile>>();
                repository.AddReference();
                // The controller renames the module's data list with its DEFDAT line.
                File.Delete(Path.Combine(program, "CELL.DAT"));
                File.WriteAllText(Path.Combine(program, "LINE.DAT"), "&ACCESS RV\r\nDEFDAT  LINE PUBLIC\r\nDECL INT PARTS=3\r\nENDDAT\r\n");

                List<DataSourceChange> changes = repository.Update(new[] { new FileSystemRenamed(new RenamedEventArgs(WatcherChangeTypes.Renamed, program, "LINE.DAT", "CELL.DAT")) }).ToList();

                Assert.Contains(changes, change => change.ChangeType == DataSourceChangeTypes.Deleted && change.Address.ToString().Contains("/R1/Program/CELL"));
                Assert.Equal(new[] { "LINE" }, repository.KrlModel.Variables.Values.Where(variable => variable.Name == "PARTS").Select(variable => variable.Scope.Module.ModuleName));
            }
        }

        internal static NodeId WaitForChild(KssTestServer server, params string[] path)
        {
            // The variables structure provider builds its nodes in the background.
            for (int attempt = 0; attempt < 100 && !Exists(server, path); attempt++)
            {
                System.Threading.Thread.Sleep(100);
            }

            return server.Child(ObjectIds.ObjectsFolder, path);
        }

        private static bool Exists(KssTestServer server, string[] path)
        {
            NodeId current = ObjectIds.ObjectsFolder;
            foreach (string name in path)
            {
                ReferenceDescription reference = server.Browse(current).FirstOrDefault(candidate => candidate.BrowseName.Name == name);
                if (reference == null)
                {
                    return false;
                }

                current = ExpandedNodeId.ToNodeId(reference.NodeId, server.Server.NamespaceUris);
            }

            return server.Browse(current).Any(reference => reference.NodeClass == NodeClass.Variable && reference.BrowseName.Name != "NodeVersion");
        }
    }
}
