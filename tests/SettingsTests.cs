/*
 * Saves the static settings through SettingsViewModel, reloads them, and checks what
 * SetDefaultSettings resets. Both tests write the shared static StaticSettingsModel, so each sets
 * every value it later asserts. The first test loads once before saving, as the program does at
 * start, so that the Config folder exists.
 */
using System;
using easyMAP.Model;
using easyMAP.ViewModel;
using Xunit;

namespace easyMAP.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void Serialize_ThenDeserialize_BringsEverySettingBack()
        {
            // As at start: loading creates the Config folder when it is missing.
            SettingsViewModel.Deserialize();
            // None of these values is a default, so a reload that fell back to defaults would fail
            // the asserts below.
            StaticSettingsModel.Language = "de";
            StaticSettingsModel.DecimalPrecision = 1;
            StaticSettingsModel.CorrectedMapPrecision = 2;
            StaticSettingsModel.RpmTolerance = 75;
            StaticSettingsModel.TpsTolerance = 5;
            StaticSettingsModel.RpmDelay = 40;
            StaticSettingsModel.TargetFilesPath = "targets";
            StaticSettingsModel.TpsFilesPath = "logs";
            SettingsViewModel.Serialize();
            // SetDefaultSettings keeps the language, so it is overwritten by hand. After both
            // steps, the asserts can pass only from what was saved.
            StaticSettingsModel.Language = "pl";
            StaticSettingsModel.SetDefaultSettings();

            SettingsViewModel.Deserialize();

            Assert.Equal("de", StaticSettingsModel.Language);
            Assert.Equal(1, StaticSettingsModel.DecimalPrecision);
            Assert.Equal(2, StaticSettingsModel.CorrectedMapPrecision);
            Assert.Equal(75, StaticSettingsModel.RpmTolerance);
            Assert.Equal(5, StaticSettingsModel.TpsTolerance);
            Assert.Equal(40, StaticSettingsModel.RpmDelay);
            Assert.Equal("targets", StaticSettingsModel.TargetFilesPath);
            Assert.Equal("logs", StaticSettingsModel.TpsFilesPath);
        }

        [Fact]
        public void SetDefaultSettings_RestoresDefaultsAndKeepsTheLanguage()
        {
            // Seven is no default, so each assert shows that its field was reset, while the
            // language "pl" must survive.
            StaticSettingsModel.Language = "pl";
            StaticSettingsModel.DecimalPrecision = 7;
            StaticSettingsModel.CorrectedMapPrecision = 7;
            StaticSettingsModel.RpmTolerance = 7;
            StaticSettingsModel.TpsTolerance = 7;
            StaticSettingsModel.RpmDelay = 7;
            StaticSettingsModel.TargetFilesPath = "elsewhere";

            StaticSettingsModel.SetDefaultSettings();

            Assert.Equal("pl", StaticSettingsModel.Language);
            Assert.Equal(3, StaticSettingsModel.DecimalPrecision);
            Assert.Equal(3, StaticSettingsModel.CorrectedMapPrecision);
            Assert.Equal(150, StaticSettingsModel.RpmTolerance);
            Assert.Equal(10, StaticSettingsModel.TpsTolerance);
            Assert.Equal(100, StaticSettingsModel.RpmDelay);
            // The default path is the program folder with "Targets\" appended as plain text,
            // trailing backslash included.
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory + "Targets\\", StaticSettingsModel.TargetFilesPath);
        }
    }
}
