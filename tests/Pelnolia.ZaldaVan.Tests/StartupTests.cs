/*
 * Drives single steps of VPFrameworkStartupMachine and checks what they leave in the process-wide
 * VPBindingManager.Instance: command-line switches, log and output routing, configuration with
 * data management, licence-bound feature toggles, and the language texts and switching. Each test
 * calls the Initialize steps it needs one after another, for example the file manager before the
 * log manager, whose log file lies in the file manager's log directory. Since state outlives a
 * test, the asserts look for a fresh marker or for values the shipped configuration and language
 * files provide.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using Pelnolia.ZaldaVan;
using Pelnolia.ZaldaVan.Tests;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Xunit;

// The tests share VPBindingManager.Instance and its managers: they run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[Collection("Database")]
public class StartupTests
{
    [Fact]
    public void CommandLineSwitchesAreSet()
    {
        // A bare name turns a flag on, while NAME=value sets a number, here a trace level of 3.
        Program.ReadCommandLineSwitches(new[] { "DIAG_SCL_DEBUGGER", "COM_TRACE_LEVEL=3" });

        Assert.True(VPBindingManager.Instance.IsDiagSclDebuggerActive);
        // A switch missing from the arguments stays off.
        Assert.False(VPBindingManager.Instance.IsVBockAWLImportExportActive);
        Assert.Equal(3, VPBindingManager.Instance.CommunicationTraceLevel);
    }

    [Fact]
    public void LogLinesGoToTheLogFileAndErrorsToTheOutput()
    {
        var machine = new VPFrameworkStartupMachine();
        machine.InitializeFileManager();
        machine.InitializeLogManager();
        machine.InitializeOutputManager();
        // A new GUID marks this run's lines, so text left in the same log file by earlier runs
        // cannot satisfy the asserts.
        var marker = Guid.NewGuid().ToString();

        VPLoggingFunctions.Write(this, "info " + marker, VPLogCategory.Info);
        // Unlike the info line, this debug line must not show up in the log file.
        VPLoggingFunctions.Debug(this, "debug " + marker);
        // Flushing the exception hands its message to the log output controller, whose output list
        // is checked below.
        new ZaldaVanException(this, "::Test", "error " + marker).Flush();
        // The log manager is flushed before the file is read so the written lines are in it.
        machine.LogManager.Flush();

        var log = File.ReadAllText(Path.Combine(VPFileManager.Instance.BasePathToLogDir, "Pelnolia.ZaldaVan.log"));
        Assert.Contains("[Info] StartupTests: info " + marker, log);
        Assert.DoesNotContain("debug " + marker, log);
        var output = VPBindingManager.Instance.OutputManager.Controllers[SVPOutputControllerIds.LogOutputController].GetOutputList();
        Assert.Contains(output, entry => entry.Message == "error " + marker);
    }

    [Fact]
    public void ConfigurationAndDataManagementStepsConnectTheConfiguredBindings()
    {
        var machine = new VPFrameworkStartupMachine();
        // The toggles come first: the configuration manager is expected to hold the very
        // ToggleManager instance of the machine.
        machine.InitializeFeatureToggles();
        machine.InitializeConfigurationManager();
        machine.InitializeDataManagement();

        var configuration = VPBindingManager.Instance.ConfigurationManager;
        Assert.Equal("localhost", configuration.GetAttributByName("binding", "host"));
        Assert.Same(machine.ToggleManager, configuration.ToggleManager);
        var dataManagement = VPBindingManager.Instance.DataManagement;
        Assert.True(dataManagement.Exists(dataManagement.DefaultConnector));
    }

    [Fact]
    public void WithoutLicenceTheLicensedFeaturesAreOff()
    {
        var machine = new VPFrameworkStartupMachine();
        machine.InitializeFeatureToggles();

        // Only the toggles are initialized and no licence is present, so the licensed pduSize960
        // toggle is off.
        var toggle = machine.ToggleManager.GetFeatureToggle("device", "pduSize960");
        Assert.False(toggle.IsOn);
        // With the toggle off the lambda is not run and the default 0 comes back; an unknown
        // toggle name gives null rather than an off toggle.
        Assert.Equal(0, toggle.RunActionIfOn(() => 960));
        Assert.Null(machine.ToggleManager.GetFeatureToggle("device", "unknown"));
    }

    // The language managers need PresentationCore (IVPCommandExecuter), so under Mono only the files are read:
    // a text id the code asks for lies within the id range of its file and has its text in every language.
    [Theory]
    [InlineData("Pelnolia.ZaldaVan.xml", 5000037, "free")]
    [InlineData("Main.xml", 100035027, "The action execution failed.")]
    public void TextIdsAreFoundInTheLanguageFiles(string document, int id, string englishText)
    {
        var languageDir = VPFileManager.Instance.BasePathToLanguageFiles;
        // Each language key in Languages.xml names a subfolder holding its own copy of the
        // document.
        var keys = XDocument.Load(Path.Combine(languageDir, "Languages.xml")).Descendants("language").Select(l => l.Attribute("key").Value).ToList();
        Assert.Contains("1033", keys);

        foreach (var key in keys)
        {
            var root = VPFileManager.Instance.LoadXDocument(Path.Combine(languageDir, key, document)).Root;
            Assert.InRange(id, (int)root.Attribute("MinID"), (int)root.Attribute("MaxID"));
            // Single fails the test if the id is missing or appears more than once in a language.
            var text = root.Descendants("item").Single(i => (int)i.Attribute("id") == id).Attribute("text").Value;
            Assert.False(string.IsNullOrEmpty(text));
            if (key == "1033")
                Assert.Equal(englishText, text);
        }
    }

    // Every captionId of the shipped configuration and every text id of the main window and its dialogs
    // (5000342-5000356, 5000391-5000393) has its text in both languages, in the file whose id range holds it.
    [Fact]
    public void CaptionIdsAndWindowTextIdsHaveTextsInBothLanguages()
    {
        // Range(start, count) yields 5000342 to 5000356 and 5000391 to 5000393; Distinct drops ids
        // a captionId already supplied.
        var ids = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ZaldaVan.config.xml")).Descendants()
            .Where(node => node.Attribute("captionId") != null).Select(node => (int)node.Attribute("captionId"))
            .Concat(Enumerable.Range(5000342, 15)).Concat(Enumerable.Range(5000391, 3)).Distinct().ToList();
        foreach (var key in new[] { "1033", "1031" })
        {
            var languageDir = Path.Combine(VPFileManager.Instance.BasePathToLanguageFiles, key);
            var zaldaVan = XDocument.Load(Path.Combine(languageDir, "Pelnolia.ZaldaVan.xml")).Root;
            var main = XDocument.Load(Path.Combine(languageDir, "Main.xml")).Root;
            foreach (var id in ids)
            {
                // Ids inside the MinID..MaxID range of Pelnolia.ZaldaVan.xml are looked up there,
                // all others in Main.xml.
                var root = id >= (int)zaldaVan.Attribute("MinID") && id <= (int)zaldaVan.Attribute("MaxID") ? zaldaVan : main;
                var item = root.Descendants("item").SingleOrDefault(i => (int)i.Attribute("id") == id);
                // SingleOrDefault and ?. turn a missing item into a failed assert naming the
                // language and id instead of an exception.
                Assert.False(string.IsNullOrEmpty(item?.Attribute("text").Value), key + ": no text " + id);
            }
        }
    }

    // The main window's language menu: a RoutedUICommand with the text "Language" and the language key as name,
    // bound to the language manager's handlers. It switches the texts; the active language's command is disabled.
    [DataObjectFact]
    public void LanguageCommandSwitchesTheTexts()
    {
        var target = new System.Windows.UIElement();
        var german = new RoutedUICommand("Language", "1031", typeof(StartupTests));
        var english = new RoutedUICommand("Language", "1033", typeof(StartupTests));
        foreach (var command in new[] { german, english })
            target.CommandBindings.Add(new CommandBinding(command, VPLanguageManager.Instance.CommandExecuted, VPLanguageManager.Instance.CommandCanExecute));

        german.Execute(null, target);
        // Once German is active its own command can no longer execute, and text 5000349 comes in
        // German.
        Assert.False(german.CanExecute(null, target));
        Assert.Equal("Projekt", ZaldaVanLanguageManager.Instance.GetText(5000349));

        english.Execute(null, target);
        // Switching to English makes the German command executable again.
        Assert.True(german.CanExecute(null, target));
        Assert.Equal("Project", ZaldaVanLanguageManager.Instance.GetText(5000349));
    }
}
