/*
 * Checks the plugin definition's identity and its plugin lists across Init and Close, that a view
 * item manager restores a saved configuration choice and stores a new one picked in its properties
 * combo box, and that the options page saves and the export manager finishes at once with no
 * error. The second test runs inside a Harness that is disposed at the end, while the other two
 * build the plugin objects directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VelneRen;
using VelneRen.Client;
using VideoOS.Platform.Client;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void InitRegistersBothPluginsAndCloseEmptiesTheLists()
        {
            VelneRenDefinition definition = new VelneRenDefinition();
            Assert.Equal(new Guid("b14769ac-8c6c-407b-8ef1-099d3cfa42e3"), definition.Id);
            Assert.Equal("Elnenix 360", definition.Name);
            Assert.Equal("2.0.0", definition.VersionString);
            Assert.NotNull(definition.Icon);
            // Before Init the view item list is empty, and Init is what fills it; Close then
            // empties both lists again, so these asserts depend on the order construct, Init,
            // Close.
            Assert.Empty(definition.ViewItemPlugins);

            definition.Init();
            ViewItemPlugin viewItem = Assert.Single(definition.ViewItemPlugins);
            Assert.Equal("Elnenix 360", viewItem.Name);
            Assert.Equal(new Guid("db1e4266-c1cb-437c-be35-49cf2a6e0d82"), viewItem.Id);
            Assert.NotNull(viewItem.Icon);
            Assert.IsType<VelneRenViewItemManager>(viewItem.GenerateViewItemManager());
            OptionsDialogPlugin options = Assert.Single(definition.OptionsDialogPlugins);
            Assert.Equal("VelneRen Options", options.Name);

            definition.Close();
            Assert.Empty(definition.ViewItemPlugins);
            Assert.Empty(definition.OptionsDialogPlugins);
        }

        [Fact]
        public void SavedConfigurationIsRestoredAndTheOneChosenIsStored()
        {
            using (Harness host = new Harness())
            {
                // The property is set before PropertiesLoaded is called, and the asserts below
                // expect that call to yield both the configuration id and its display name.
                host.Manager.SetProperty("SelectedGUID", Harness.ConfigId1);
                host.Manager.PropertiesLoaded();
                Assert.Equal(new Guid(Harness.ConfigId1), host.Manager.SelectedConfigId);
                Assert.Equal("Setup one", host.Manager.SelectedConfigName);

                Control properties = host.Manager.GeneratePropertiesUserControl();
                ComboBox combo = properties.Controls.OfType<ComboBox>().Single();
                Assert.Equal(new[] { "Setup one", "Setup two" }, combo.Items.Cast<object>().Select(i => i.ToString()));
                // Changing the combo index alone is expected to update the manager and write the
                // properties file; the test calls no save method.
                combo.SelectedIndex = 1;
                Assert.Equal(new Guid(Harness.ConfigId2), host.Manager.SelectedConfigId);
                Assert.Contains(Harness.ConfigId2, File.ReadAllText(host.Manager.PropertiesFile));
            }
        }

        [Fact]
        public void OptionsPageSavesAndExportReportsDone()
        {
            VelneRenOptionsDialogPlugin options = new VelneRenOptionsDialogPlugin();
            Assert.IsType<VelneRenOptionsDialogUserControl>(options.GenerateUserControl());
            Assert.True(options.SaveChanges());

            // The export is expected to be finished as soon as it starts: progress already 100 and
            // an empty error message, before ExportComplete is called.
            ExportManager export = new VelneRenDefinition().GenerateExportManager(new ExportParameters());
            export.ExportStarting();
            Assert.Equal(100, export.Progress);
            Assert.Equal("", export.LastErrorMessage);
            export.ExportComplete();
        }
    }
}
