/*
 * Registers the mod's settings, session and save data types with Everest and exposes each through
 * a static accessor that casts the instance Everest holds. The constructor stores the singleton
 * Instance that those accessors read, and sets verbose logging for the module's log tag. Load and
 * Unload install nothing.
 */
using System;
using Monocle;
using Celeste.Mod;
using Celeste.Mod.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace Celeste.Mod.TheArtOfWar;


public class TheArtOfWarModule : EverestModule {

    public static TheArtOfWarModule Instance { get; private set; }

    public override Type SettingsType => typeof(TheArtOfWarModuleSettings);
    public static TheArtOfWarModuleSettings Settings => (TheArtOfWarModuleSettings) Instance._Settings;

    public override Type SessionType => typeof(TheArtOfWarModuleSession);
    public static TheArtOfWarModuleSession Session => (TheArtOfWarModuleSession) Instance._Session;

    public override Type SaveDataType => typeof(TheArtOfWarModuleSaveData);
    public static TheArtOfWarModuleSaveData SaveData => (TheArtOfWarModuleSaveData) Instance._SaveData;

    public TheArtOfWarModule() {
        Instance = this;
        Logger.SetLogLevel(nameof(TheArtOfWarModule), LogLevel.Verbose);
    }

    public override void Load() {
        }


        public override void Unload() {
        }

}
