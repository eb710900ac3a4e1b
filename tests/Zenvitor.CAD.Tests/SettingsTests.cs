using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zenvitor.CommUtilities;
using Zenvitor.CommUtilities.Native.Passport;

namespace Zenvitor.CAD.Tests
{
    public class SettingsTests
    {
        public SettingsTests() { Ui.Init(); }

        [Fact]
        public void LanguageMenuRetitlesTheToolbarAndKeepsTheChoice()
        {
            var form = Ui.NewMainForm();
            var menu = Ui.Field<ToolStripMenuItem>(form, "tsLanguage");
            var open = Ui.Field<ViewButton>(form, "viewBtnOpenFile");
            try
            {
                // Language items are told apart by the culture name in their Tag. zh-CN is the
                // second item.
                menu.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == "zh-CN").PerformClick();
                Assert.Equal("打开", open.Title);
                Assert.Equal("zh-CN", AppConfig.AppLanguage);
                Assert.True(((ToolStripMenuItem)menu.DropDownItems[1]).Checked);
            }
            finally
            {
                // English is restored even on failure, so later tests see English titles.
                menu.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == "en").PerformClick();
            }
            Assert.Equal("Open", open.Title);
            form.Hide();
        }

        [Fact]
        public void SettingsSavedComeBackFromConfigIni()
        {
            // config.ini is shared per user, so the original language is kept and written back at
            // the end.
            string language = AppConfig.AppLanguage;
            AppConfig.AppLanguage = "zh-CN";
            AppConfig.AppShowImageTip = false;
            AppConfig.SaveConfig();
            // The in-memory values are changed so that only LoadConfig can bring back the saved
            // ones.
            AppConfig.AppLanguage = "en";
            AppConfig.AppShowImageTip = true;

            AppConfig.LoadConfig();
            Assert.Equal("zh-CN", AppConfig.AppLanguage);
            Assert.False(AppConfig.AppShowImageTip);
            Assert.Contains("Language=zh-CN", File.ReadAllText(Path.Combine(AppConfig.UserAppDataPath, "config.ini")));

            AppConfig.AppLanguage = language;
            AppConfig.AppShowImageTip = true;
            AppConfig.SaveConfig();
        }

        [Fact]
        public void HelpUpdateAndAboutAnswerFromTheSettingsMenu()
        {
            var form = Ui.NewMainForm();
            // The log is written under the same user data folder that the variable names.
            Environment.SetEnvironmentVariable("ZenvitorUserAppDataPath", AppConfig.UserAppDataPath);
            string log = Path.Combine(AppConfig.UserAppDataPath, "log", "WatermarkRemover.log");
            Directory.CreateDirectory(Path.GetDirectoryName(log));
            File.WriteAllText(log, "test log");

            Assert.Single(Ui.Dialogs(() => Ui.Field<ToolStripMenuItem>(form, "tsHelp").PerformClick(), f => DialogResult.OK));
            // Exactly one feedback folder appears, holding a copy of the log.
            var sent = Directory.GetDirectories(Path.Combine(AppConfig.UserAppDataPath, "feedback")).Single();
            Assert.Equal("test log", File.ReadAllText(Path.Combine(sent, "WatermarkRemover.log")));

            Assert.Single(Ui.Dialogs(() => Ui.Field<ToolStripMenuItem>(form, "tscheckUpdate").PerformClick(), f => DialogResult.OK));

            string aboutText = null;
            Ui.Dialogs(() => Ui.Field<ToolStripMenuItem>(form, "tsAbout").PerformClick(), f =>
            {
                aboutText = string.Join("\n", f.Controls.OfType<Label>().Select(l => l.Text));
                return DialogResult.OK;
            });
            Assert.Contains(App.Name, aboutText);
            Assert.Contains(App.Version, aboutText);
            form.Hide();
        }

        [Fact]
        public void AccountButtonShowsTheAccountStateAndActivationIsOnlyTheTestsOwnCall()
        {
            var form = Ui.NewMainForm();
            var shown = Ui.Dialogs(() => Ui.Click(Ui.Field<ViewButton>(form, "viewBtnAccount")), f => DialogResult.OK);
            Assert.Equal(LangEx.Get("AccountState"), Ui.Message(shown.Single()));

            Account.Initialize();
            // Activation follows the Passport flag. Setting it raises exactly one change event.
            Assert.False(Account.IsActived);
            int changed = 0;
            Action count = () => changed++;
            Account.PassportActivatedStatusChanged += count;
            try
            {
                Passport.IsActivated = true;
                Assert.True(Account.IsActived);
                Assert.Equal(1, changed);
                shown = Ui.Dialogs(() => Ui.Click(Ui.Field<ViewButton>(form, "viewBtnAccount")), f => DialogResult.OK);
                Assert.Equal(LangEx.Get("AccountStateActivated"), Ui.Message(shown.Single()));
            }
            finally
            {
                // The flag is reset and the handler removed so later tests start unactivated and
                // uncounted.
                Passport.IsActivated = false;
                Account.PassportActivatedStatusChanged -= count;
            }
            Assert.False(Account.IsActived);
            form.Hide();
        }

        [Fact]
        public void ASecondStartExitsWhileTheFirstRuns()
        {
            Environment.SetEnvironmentVariable("ZenvitorUserAppDataPath", AppConfig.UserAppDataPath);
            // While this process holds the mutex, a second start must exit with code 1. It logs
            // that it could not notify a main window.
            Assert.True(SingleInstance.CreateMutex());
            try
            {
                // The path is quoted so a folder with spaces still starts.
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zenvitor.CAD.exe") + "\"") { UseShellExecute = false };
                using (var second = Process.Start(start))
                {
                    Assert.True(second.WaitForExit(60000));
                    Assert.Equal(1, second.ExitCode);
                }
                Assert.Contains("Failed to notify main window", File.ReadAllText(Path.Combine(AppConfig.UserAppDataPath, "log", "WatermarkRemover.log")));
            }
            finally
            {
                SingleInstance.ReleaseMutex();
            }
        }
    }
}
