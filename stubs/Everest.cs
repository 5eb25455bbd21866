// Stands in for the game's mod loader, Everest: only what the mod and the example call.
namespace Celeste.Mod
{
	public abstract class EverestModule
	{
		public EverestModuleSettings _Settings;
		public EverestModuleSession _Session;
		public EverestModuleSaveData _SaveData;

		public abstract Type SettingsType { get; }
		public abstract Type SessionType { get; }
		public abstract Type SaveDataType { get; }

		public abstract void Load();

		public abstract void Unload();
	}

	public class EverestModuleSettings { }

	public class EverestModuleSession { }

	public class EverestModuleSaveData { }

	/// <summary>
	/// Only Verbose exists here. Everest's enum also has Debug, Info, Warn and Error.
	/// </summary>
	public enum LogLevel { Verbose }

	public static class Logger
	{
		public static Dictionary<string, LogLevel> Levels = new();

		public static void SetLogLevel(string tag, LogLevel level) => Levels[tag] = level;
	}
}

namespace Celeste.Mod.Entities
{
	public class CustomEntityAttribute : Attribute
	{
		public string[] IDs;

		public CustomEntityAttribute(params string[] ids) => IDs = ids;
	}
}

namespace Celeste.Mod.UI
{
	internal class Menus { }
}
